/*
 * Connects control-system signals to a MatroxCIP object (MCIP), so a program can connect to a
 * device, read its online state, role and stream URLs, change those URLs and reboot it.
 * LogosSimplSharpInitialize creates MCIP. LogosSplusInitialize creates and registers the signals
 * and hooks the input handlers. FunctionMain then waits for initialization and calls INIT, which
 * subscribes to MCIP's five events and makes the first connection attempt. Input handlers send
 * requests to MCIP, and event handlers copy MCIP's public fields onto outputs. BUSY is the shared
 * state: refresh, reboot and stream-change requests are ignored while it is high, and event
 * handlers clear it.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using ConvertIP;

namespace UserModule_MATROXCONVERTIP
{
    /// <summary>
    /// The constants below are the keys each signal is registered under in LogosSplusInitialize.
    /// Indexes count from zero separately for each signal kind, so 0 can name IP_HOSTNAME,
    /// CLOSE_ERROR, ONLINE_FB and VIDEO_STREAM_URL at once without conflict.
    /// </summary>
    public class UserModuleClass_MATROXCONVERTIP : SplusObject
    {
        private const uint IP_HOSTNAME__AnalogSerialInput__ = 0;
        private const uint USERNAME__AnalogSerialInput__ = 1;
        private const uint PASSWORD__AnalogSerialInput__ = 2;
        private const uint RX_VIDEO_STREAM_URL__AnalogSerialInput__ = 3;
        private const uint RX_AUDIO_STREAM_URL__AnalogSerialInput__ = 4;
        private const uint CLOSE_ERROR__DigitalInput__ = 0;
        private const uint REFRESH__DigitalInput__ = 1;
        private const uint REBOOT__DigitalInput__ = 2;
        private const uint ONLINE_FB__DigitalOutput__ = 0;
        private const uint BUSY__DigitalOutput__ = 1;
        private const uint DEVICE_IS_TRANSMITTER__DigitalOutput__ = 2;
        private const uint DEVICE_IS_RECEIVER__DigitalOutput__ = 3;
        private const uint SHOW_ERROR__DigitalOutput__ = 4;
        private const uint VIDEO_STREAM_ENABLED__DigitalOutput__ = 5;
        private const uint AUDIO_STREAM_ENABLED__DigitalOutput__ = 6;
        private const uint VIDEO_STREAM_URL__AnalogSerialOutput__ = 0;
        private const uint AUDIO_STREAM_URL__AnalogSerialOutput__ = 1;
        private const uint ERROR__AnalogSerialOutput__ = 2;
        
        /// <summary>
        /// Every signal field stays null until LogosSplusInitialize assigns it.
        /// </summary>
        Crestron.Logos.SplusObjects.StringInput IP_HOSTNAME;
        Crestron.Logos.SplusObjects.StringInput USERNAME;
        Crestron.Logos.SplusObjects.StringInput PASSWORD;
        Crestron.Logos.SplusObjects.StringInput RX_VIDEO_STREAM_URL;
        Crestron.Logos.SplusObjects.StringInput RX_AUDIO_STREAM_URL;
        /// <summary>
        /// These three digital inputs are hooked only through OnDigitalPush, so a release does
        /// nothing.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalInput CLOSE_ERROR;
        Crestron.Logos.SplusObjects.DigitalInput REFRESH;
        Crestron.Logos.SplusObjects.DigitalInput REBOOT;
        Crestron.Logos.SplusObjects.DigitalOutput ONLINE_FB;
        /// <summary>
        /// BUSY is raised by a request handler before it calls MCIP and is lowered by the event
        /// handlers. While it is high, REFRESH, REBOOT and both RX URL inputs are ignored.
        /// </summary>
        Crestron.Logos.SplusObjects.DigitalOutput BUSY;
        Crestron.Logos.SplusObjects.DigitalOutput DEVICE_IS_TRANSMITTER;
        Crestron.Logos.SplusObjects.DigitalOutput DEVICE_IS_RECEIVER;
        Crestron.Logos.SplusObjects.DigitalOutput SHOW_ERROR;
        Crestron.Logos.SplusObjects.DigitalOutput VIDEO_STREAM_ENABLED;
        Crestron.Logos.SplusObjects.DigitalOutput AUDIO_STREAM_ENABLED;
        Crestron.Logos.SplusObjects.StringOutput VIDEO_STREAM_URL;
        Crestron.Logos.SplusObjects.StringOutput AUDIO_STREAM_URL;
        Crestron.Logos.SplusObjects.StringOutput ERROR;
        /// <summary>
        /// MCIP is created in LogosSimplSharpInitialize, and its events are subscribed in INIT. The
        /// event handlers read its fields gnOnline, nDeviceType, sVideoStream, nVideoStreamEnabled,
        /// sAudioStream, nAudioStreamEnabled and Error.
        /// </summary>
        MatroxCIP MCIP;
        CrestronString GSIPHOSTNAME;
        SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// Calls MCIP.Init only when host, username and password are all filled in; otherwise it
        /// writes a message to ERROR and raises SHOW_ERROR. It never touches BUSY. It runs from
        /// INIT and again on every change of any of the three inputs. Example: with all three empty
        /// at start, setting the host and then the username gives the incomplete-data error twice;
        /// setting the password then calls Init.
        /// </summary>
        private void SENDCONNECTIONINIT (  SplusExecutionContext __context__ )
        {
            
            __context__.SourceCodeLine = 123;
            // The nested TestForTrue and BoolToInt calls reduce to one test: none of IP_HOSTNAME,
            // USERNAME and PASSWORD is empty.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt (Functions.TestForTrue( Functions.BoolToInt((IP_HOSTNAME  !=  "" )) )  &&  Functions.TestForTrue ( Functions.BoolToInt( USERNAME  !=  "" ) )) )  &&  Functions.TestForTrue ( Functions.BoolToInt( PASSWORD  !=  "" ) ))  )) ) 
                { 
                __context__.SourceCodeLine = 125;
                // The three string inputs are turned into plain strings for Init.
                MCIP . Init ( ((IP_HOSTNAME).ToString()), ((USERNAME).ToString()), ((PASSWORD).ToString()) ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 129;
                // This message stays on ERROR until CLOSE_ERROR is pushed or UPDATE_ERROR writes a
                // new one. A later call that does reach Init does not clear it.
                ERROR  .UpdateValue ( "Connection data is incomplete. Check IP, username and password"  ) ; 
                __context__.SourceCodeLine = 130;
                SHOW_ERROR  .Value = (ushort) ( 1 ) ; 
                } 
            
            
            }
            
        /// <summary>
        /// Subscribes the five MCIP event handlers before the first connection attempt. Any event
        /// MCIP raises in answer to Init therefore already has a handler that will copy its state
        /// onto the outputs.
        /// </summary>
        private void INIT (  SplusExecutionContext __context__ )
        {
            
            __context__.SourceCodeLine = 147;
            // Version information number used for firmware changes tracking.
            // Following format is used: {Version}.{Major}.{Minor} eg. 1.17.5
            
            __context__.SourceCodeLine = 151;
            Trace( "Matrox Convert IP module ver. {0:d}.{1:d}.{2:d}. \r\n", (ushort)( 1 ), (ushort)( 0 ), (ushort)( 0 )) ;
            __context__.SourceCodeLine = 153;
            // g_criticalSection is static, so each subscription is serialized across every
            // instance of this class. Leave sits in finally so the section is released even if the
            // subscription throws.
            try { g_criticalSection.Enter(); MCIP . UpdateOnline += new EventHandler( UPDATE_ONLINE ) ;}
            finally { g_criticalSection.Leave(); }
            __context__.SourceCodeLine = 154;
            try { g_criticalSection.Enter(); MCIP . UpdateDevice += new EventHandler( UPDATE_DEVICE ) ;}
            finally { g_criticalSection.Leave(); }
            __context__.SourceCodeLine = 155;
            try { g_criticalSection.Enter(); MCIP . UpdateVideoStream += new EventHandler( UPDATE_VIDEO_STREAM ) ;}
            finally { g_criticalSection.Leave(); }
            __context__.SourceCodeLine = 156;
            try { g_criticalSection.Enter(); MCIP . UpdateAudioStream += new EventHandler( UPDATE_AUDIO_STREAM ) ;}
            finally { g_criticalSection.Leave(); }
            __context__.SourceCodeLine = 157;
            try { g_criticalSection.Enter(); MCIP . UpdateError += new EventHandler( UPDATE_ERROR ) ;}
            finally { g_criticalSection.Leave(); }
            __context__.SourceCodeLine = 159;
            // The first attempt uses whatever the string inputs hold at startup. If any of them is
            // empty, the error path runs instead of Init.
            SENDCONNECTIONINIT (  __context__  ) ;
            
            
        }
        
        /// <summary>
        /// Host changes rerun SENDCONNECTIONINIT without checking BUSY. Like every input handler
        /// here, it passes any exception to ObjectCatchHandler rather than letting it escape, and
        /// it runs ObjectFinallyHandler with the event info on every exit.
        /// </summary>
        object IP_HOSTNAME_OnChange_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__; 
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                __context__.SourceCodeLine = 177;
                SENDCONNECTIONINIT (  __context__  ) ;
                
                }
                catch (System.Exception ObjectCatchHandlerException)
                {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                }
                finally
                {
                    ObjectFinallyHandler(__eInfo__);
                }
                return this;
                
            }
        
        /// <summary>
        /// Username changes take the same path as host changes: each change retries the connection
        /// once all three fields are filled in.
        /// </summary>
        object USERNAME_OnChange_1 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__; 
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                __context__.SourceCodeLine = 178;
                SENDCONNECTIONINIT (  __context__  ) ;
                
                }
                catch (System.Exception ObjectCatchHandlerException)
                {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                }
                finally
                {
                    ObjectFinallyHandler(__eInfo__);
                }
                return this;
                
            }
        
        /// <summary>
        /// Password changes take the same path. Filling in the last missing field is the change
        /// that first reaches MCIP.Init.
        /// </summary>
        object PASSWORD_OnChange_2 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__; 
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                __context__.SourceCodeLine = 179;
                SENDCONNECTIONINIT (  __context__  ) ;
                
                }
                catch (System.Exception ObjectCatchHandlerException)
                {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                }
                finally
                {
                    ObjectFinallyHandler(__eInfo__);
                }
                return this;
                
            }
        
        /// <summary>
        /// Requests fresh data only when BUSY is low. BUSY is set before GetData, so a second push
        /// during the request is dropped. BUSY falls when a device, stream or error event arrives,
        /// or when UPDATE_ONLINE reports online. While the device is offline, UPDATE_ONLINE holds
        /// BUSY high, so refresh pushes are ignored.
        /// </summary>
        object REFRESH_OnPush_3 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__; 
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                __context__.SourceCodeLine = 195;
                if ( Functions.TestForTrue  ( ( Functions.Not( BUSY  .Value ))  ) ) 
                    {
                    __context__.SourceCodeLine = 197;
                    BUSY  .Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 198;
                    MCIP . GetData ( ) ; 
                    }
                
                
                }
                catch (System.Exception ObjectCatchHandlerException)
                {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                }
                finally
                {
                    ObjectFinallyHandler(__eInfo__);
                }
                return this;
                
            }
        
        /// <summary>
        /// Uses the same BUSY gate as REFRESH. BUSY stays high after the reboot request until MCIP
        /// raises one of the events that lower it.
        /// </summary>
        object REBOOT_OnPush_4 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__; 
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                __context__.SourceCodeLine = 204;
                if ( Functions.TestForTrue  ( ( Functions.Not( BUSY  .Value ))  ) ) 
                    {
                    __context__.SourceCodeLine = 206;
                    BUSY  .Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 207;
                    MCIP . RebootDevice ( ) ; 
                    }
                
                
                }
                catch (System.Exception ObjectCatchHandlerException)
                {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                }
                finally
                {
                    ObjectFinallyHandler(__eInfo__);
                }
                return this;
                
            }
        
        /// <summary>
        /// Not gated by BUSY, so an error can be dismissed while a request is pending. BUSY is left
        /// unchanged.
        /// </summary>
        object CLOSE_ERROR_OnPush_5 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__; 
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                __context__.SourceCodeLine = 213;
                ERROR  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 214;
                SHOW_ERROR  .Value = (ushort) ( 0 ) ; 
                
                
                }
                catch (System.Exception ObjectCatchHandlerException)
                {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                }
                finally
                {
                    ObjectFinallyHandler(__eInfo__);
                }
                return this;
                
            }
        
        /// <summary>
        /// Sends the new video URL only when BUSY is low. A change made while busy is dropped, not
        /// queued. Example: if BUSY is 1 when the URL changes, nothing is sent, and the new value
        /// reaches MCIP only on the next change made after BUSY falls.
        /// </summary>
        object RX_VIDEO_STREAM_URL_OnChange_6 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__; 
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                __context__.SourceCodeLine = 231;
                if ( Functions.TestForTrue  ( ( Functions.Not( BUSY  .Value ))  ) ) 
                    {
                    __context__.SourceCodeLine = 233;
                    BUSY  .Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 234;
                    MCIP . ChangeVideoStream ( ((RX_VIDEO_STREAM_URL).ToString()) ) ; 
                    }
                
                
                }
                catch (System.Exception ObjectCatchHandlerException)
                {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                }
                finally
                {
                    ObjectFinallyHandler(__eInfo__);
                }
                return this;
                
            }
        
        /// <summary>
        /// Audio counterpart of the video URL handler, with the same BUSY gate and the same
        /// dropping of changes made while busy.
        /// </summary>
        object RX_AUDIO_STREAM_URL_OnChange_7 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__; 
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                __context__.SourceCodeLine = 239;
                if ( Functions.TestForTrue  ( ( Functions.Not( BUSY  .Value ))  ) ) 
                    {
                    __context__.SourceCodeLine = 241;
                    BUSY  .Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 242;
                    MCIP . ChangeAudioStream ( ((RX_AUDIO_STREAM_URL).ToString()) ) ; 
                    }
                
                
                }
                catch (System.Exception ObjectCatchHandlerException)
                {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                }
                finally
                {
                    ObjectFinallyHandler(__eInfo__);
                }
                return this;
                
            }
        
        /// <summary>
        /// Runs when MCIP raises UpdateOnline; there is no catch block, so an exception leaves the
        /// handler after ObjectFinallyHandler runs. Example: gnOnline 1 sets ONLINE_FB to 1 and
        /// lowers BUSY. gnOnline 0 sets ONLINE_FB to 0, holds BUSY high and blanks both stream
        /// outputs, which blocks every BUSY-gated request until the device is online again.
        /// </summary>
        public void UPDATE_ONLINE ( Object __sender__ , EventArgs E )
        {
            MatroxCIP __proxyobject__ = (MatroxCIP) __sender__; 
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 259;
                
                __context__.SourceCodeLine = 263;
                ONLINE_FB  .Value = (ushort) ( MCIP.gnOnline) ; 
                __context__.SourceCodeLine = 265;
                // The branch tests the output just written, so any nonzero gnOnline counts as
                // online once it is cast to ushort.
                if ( Functions.TestForTrue  ( ( ONLINE_FB  .Value)  ) ) 
                    {
                    __context__.SourceCodeLine = 265;
                    BUSY  .Value = (ushort) ( 0 ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 268;
                    BUSY  .Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 269;
                    // Offline clears the stream URLs and enabled flags but leaves
                    // DEVICE_IS_TRANSMITTER and DEVICE_IS_RECEIVER as they were.
                    VIDEO_STREAM_URL  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 270;
                    AUDIO_STREAM_URL  .UpdateValue ( ""  ) ; 
                    __context__.SourceCodeLine = 271;
                    VIDEO_STREAM_ENABLED  .Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 272;
                    AUDIO_STREAM_ENABLED  .Value = (ushort) ( 0 ) ; 
                    } 
                
                }
                finally
                {
                    ObjectFinallyHandler();
                }
                
            }
            
        /// <summary>
        /// Turns MCIP.nDeviceType into two opposite flags and then lowers BUSY. Example: 0 sets
        /// TRANSMITTER to 1 and RECEIVER to 0; any nonzero value, such as 1, sets TRANSMITTER to 0
        /// and RECEIVER to 1. Before the first event, both flags are 0.
        /// </summary>
        public void UPDATE_DEVICE ( Object __sender__ , EventArgs E )
        {
            MatroxCIP __proxyobject__ = (MatroxCIP) __sender__; 
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                UInt16  nDeviceType = 0;
                
                
                __context__.SourceCodeLine = 290;
                
                __context__.SourceCodeLine = 294;
                nDeviceType = (ushort) ( MCIP.nDeviceType) ; 
                __context__.SourceCodeLine = 296;
                if ( Functions.TestForTrue  ( ( nDeviceType)  ) ) 
                    {
                    __context__.SourceCodeLine = 298;
                    DEVICE_IS_TRANSMITTER  .Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 299;
                    DEVICE_IS_RECEIVER  .Value = (ushort) ( 1 ) ; 
                    }
                
                else 
                    { 
                    __context__.SourceCodeLine = 303;
                    DEVICE_IS_TRANSMITTER  .Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 304;
                    DEVICE_IS_RECEIVER  .Value = (ushort) ( 0 ) ; 
                    } 
                
                __context__.SourceCodeLine = 306;
                // BUSY is lowered whichever role was reported.
                BUSY  .Value = (ushort) ( 0 ) ; 
                
                }
                finally
                {
                    ObjectFinallyHandler();
                }
                
            }
            
        /// <summary>
        /// Copies the video URL and enabled flag from MCIP and then lowers BUSY. Both outputs are
        /// written before BUSY falls, so they already hold the new values when BUSY goes low.
        /// </summary>
        public void UPDATE_VIDEO_STREAM ( Object __sender__ , EventArgs E )
        {
            MatroxCIP __proxyobject__ = (MatroxCIP) __sender__; 
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 321;
                
                __context__.SourceCodeLine = 325;
                VIDEO_STREAM_URL  .UpdateValue ( MCIP . sVideoStream  ) ; 
                __context__.SourceCodeLine = 326;
                // A nonzero nVideoStreamEnabled, after the cast to ushort, sets the flag; 0 clears
                // it.
                VIDEO_STREAM_ENABLED  .Value = (ushort) ( MCIP.nVideoStreamEnabled) ; 
                __context__.SourceCodeLine = 327;
                BUSY  .Value = (ushort) ( 0 ) ; 
                
                }
                finally
                {
                    ObjectFinallyHandler();
                }
                
            }
            
        /// <summary>
        /// Audio counterpart of UPDATE_VIDEO_STREAM: URL and enabled flag first, then BUSY is
        /// lowered.
        /// </summary>
        public void UPDATE_AUDIO_STREAM ( Object __sender__ , EventArgs E )
        {
            MatroxCIP __proxyobject__ = (MatroxCIP) __sender__; 
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 342;
                
                __context__.SourceCodeLine = 346;
                AUDIO_STREAM_URL  .UpdateValue ( MCIP . sAudioStream  ) ; 
                __context__.SourceCodeLine = 347;
                AUDIO_STREAM_ENABLED  .Value = (ushort) ( MCIP.nAudioStreamEnabled) ; 
                __context__.SourceCodeLine = 348;
                BUSY  .Value = (ushort) ( 0 ) ; 
                
                }
                finally
                {
                    ObjectFinallyHandler();
                }
                
            }
            
        /// <summary>
        /// Shows MCIP.Error and raises SHOW_ERROR. It also lowers BUSY, so a failed request does
        /// not block later refresh, reboot or stream-change requests.
        /// </summary>
        public void UPDATE_ERROR ( Object __sender__ , EventArgs E )
        {
            MatroxCIP __proxyobject__ = (MatroxCIP) __sender__; 
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 363;
                
                __context__.SourceCodeLine = 367;
                ERROR  .UpdateValue ( MCIP . Error  ) ; 
                __context__.SourceCodeLine = 368;
                SHOW_ERROR  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 369;
                BUSY  .Value = (ushort) ( 0 ) ; 
                
                }
                finally
                {
                    ObjectFinallyHandler();
                }
                
            }
            
        /// <summary>
        /// Holds BUSY high from startup until INIT returns, so BUSY-gated inputs are ignored during
        /// setup. BUSY is lowered right after INIT, whether SENDCONNECTIONINIT called Init or
        /// showed the incomplete-data error. If INIT throws, the catch handler runs and BUSY stays
        /// high.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            { 
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                __context__.SourceCodeLine = 382;
                BUSY  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 383;
                // INIT must run after initialization completes, because it reads the string inputs
                // and uses MCIP.
                WaitForInitializationComplete ( ) ; 
                __context__.SourceCodeLine = 384;
                INIT (  __context__  ) ; 
                __context__.SourceCodeLine = 385;
                BUSY  .Value = (ushort) ( 0 ) ; 
                
                
                
                }
                catch (System.Exception ObjectCatchHandlerException)
                {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                }
                finally
                {
                    ObjectFinallyHandler();
                }
                return __obj__;
                
            }
            
        
        /// <summary>
        /// Creates each signal, registers it in its list under its index constant and then attaches
        /// the input handlers. The handlers are attached last, after every signal they read or
        /// write exists.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            SocketInfo __socketinfo__ = new SocketInfo( 1, this );
            InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
            _SplusNVRAM = new SplusNVRAM( this );
            
            // A 64-character ASCII string; nothing else in this class reads or writes it.
            GSIPHOSTNAME  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 64, this );
            CLOSE_ERROR = new Crestron.Logos.SplusObjects.DigitalInput( CLOSE_ERROR__DigitalInput__, this );
            m_DigitalInputList.Add( CLOSE_ERROR__DigitalInput__, CLOSE_ERROR );
            
            REFRESH = new Crestron.Logos.SplusObjects.DigitalInput( REFRESH__DigitalInput__, this );
            m_DigitalInputList.Add( REFRESH__DigitalInput__, REFRESH );
            
            REBOOT = new Crestron.Logos.SplusObjects.DigitalInput( REBOOT__DigitalInput__, this );
            m_DigitalInputList.Add( REBOOT__DigitalInput__, REBOOT );
            
            ONLINE_FB = new Crestron.Logos.SplusObjects.DigitalOutput( ONLINE_FB__DigitalOutput__, this );
            m_DigitalOutputList.Add( ONLINE_FB__DigitalOutput__, ONLINE_FB );
            
            BUSY = new Crestron.Logos.SplusObjects.DigitalOutput( BUSY__DigitalOutput__, this );
            m_DigitalOutputList.Add( BUSY__DigitalOutput__, BUSY );
            
            DEVICE_IS_TRANSMITTER = new Crestron.Logos.SplusObjects.DigitalOutput( DEVICE_IS_TRANSMITTER__DigitalOutput__, this );
            m_DigitalOutputList.Add( DEVICE_IS_TRANSMITTER__DigitalOutput__, DEVICE_IS_TRANSMITTER );
            
            DEVICE_IS_RECEIVER = new Crestron.Logos.SplusObjects.DigitalOutput( DEVICE_IS_RECEIVER__DigitalOutput__, this );
            m_DigitalOutputList.Add( DEVICE_IS_RECEIVER__DigitalOutput__, DEVICE_IS_RECEIVER );
            
            SHOW_ERROR = new Crestron.Logos.SplusObjects.DigitalOutput( SHOW_ERROR__DigitalOutput__, this );
            m_DigitalOutputList.Add( SHOW_ERROR__DigitalOutput__, SHOW_ERROR );
            
            VIDEO_STREAM_ENABLED = new Crestron.Logos.SplusObjects.DigitalOutput( VIDEO_STREAM_ENABLED__DigitalOutput__, this );
            m_DigitalOutputList.Add( VIDEO_STREAM_ENABLED__DigitalOutput__, VIDEO_STREAM_ENABLED );
            
            AUDIO_STREAM_ENABLED = new Crestron.Logos.SplusObjects.DigitalOutput( AUDIO_STREAM_ENABLED__DigitalOutput__, this );
            m_DigitalOutputList.Add( AUDIO_STREAM_ENABLED__DigitalOutput__, AUDIO_STREAM_ENABLED );
            
            // Host, username and password inputs each hold up to 64 characters.
            IP_HOSTNAME = new Crestron.Logos.SplusObjects.StringInput( IP_HOSTNAME__AnalogSerialInput__, 64, this );
            m_StringInputList.Add( IP_HOSTNAME__AnalogSerialInput__, IP_HOSTNAME );
            
            USERNAME = new Crestron.Logos.SplusObjects.StringInput( USERNAME__AnalogSerialInput__, 64, this );
            m_StringInputList.Add( USERNAME__AnalogSerialInput__, USERNAME );
            
            PASSWORD = new Crestron.Logos.SplusObjects.StringInput( PASSWORD__AnalogSerialInput__, 64, this );
            m_StringInputList.Add( PASSWORD__AnalogSerialInput__, PASSWORD );
            
            // Stream URL inputs hold up to 256 characters, four times the credential limit.
            RX_VIDEO_STREAM_URL = new Crestron.Logos.SplusObjects.StringInput( RX_VIDEO_STREAM_URL__AnalogSerialInput__, 256, this );
            m_StringInputList.Add( RX_VIDEO_STREAM_URL__AnalogSerialInput__, RX_VIDEO_STREAM_URL );
            
            RX_AUDIO_STREAM_URL = new Crestron.Logos.SplusObjects.StringInput( RX_AUDIO_STREAM_URL__AnalogSerialInput__, 256, this );
            m_StringInputList.Add( RX_AUDIO_STREAM_URL__AnalogSerialInput__, RX_AUDIO_STREAM_URL );
            
            VIDEO_STREAM_URL = new Crestron.Logos.SplusObjects.StringOutput( VIDEO_STREAM_URL__AnalogSerialOutput__, this );
            m_StringOutputList.Add( VIDEO_STREAM_URL__AnalogSerialOutput__, VIDEO_STREAM_URL );
            
            AUDIO_STREAM_URL = new Crestron.Logos.SplusObjects.StringOutput( AUDIO_STREAM_URL__AnalogSerialOutput__, this );
            m_StringOutputList.Add( AUDIO_STREAM_URL__AnalogSerialOutput__, AUDIO_STREAM_URL );
            
            ERROR = new Crestron.Logos.SplusObjects.StringOutput( ERROR__AnalogSerialOutput__, this );
            m_StringOutputList.Add( ERROR__AnalogSerialOutput__, ERROR );
            
            
            IP_HOSTNAME.OnSerialChange.Add( new InputChangeHandlerWrapper( IP_HOSTNAME_OnChange_0, false ) );
            USERNAME.OnSerialChange.Add( new InputChangeHandlerWrapper( USERNAME_OnChange_1, false ) );
            PASSWORD.OnSerialChange.Add( new InputChangeHandlerWrapper( PASSWORD_OnChange_2, false ) );
            REFRESH.OnDigitalPush.Add( new InputChangeHandlerWrapper( REFRESH_OnPush_3, false ) );
            REBOOT.OnDigitalPush.Add( new InputChangeHandlerWrapper( REBOOT_OnPush_4, false ) );
            CLOSE_ERROR.OnDigitalPush.Add( new InputChangeHandlerWrapper( CLOSE_ERROR_OnPush_5, false ) );
            RX_VIDEO_STREAM_URL.OnSerialChange.Add( new InputChangeHandlerWrapper( RX_VIDEO_STREAM_URL_OnChange_6, false ) );
            RX_AUDIO_STREAM_URL.OnSerialChange.Add( new InputChangeHandlerWrapper( RX_AUDIO_STREAM_URL_OnChange_7, false ) );
            
            // SplusNVRAM declares no members, so the NVRAM assigned below holds nothing.
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            NVRAM = _SplusNVRAM;
            
        }
        
        /// <summary>
        /// MCIP must exist before FunctionMain calls INIT, since INIT subscribes to its events and
        /// may call Init.
        /// </summary>
        public override void LogosSimplSharpInitialize()
        {
            MCIP  = new MatroxCIP();
            
            
        }
        
        public UserModuleClass_MATROXCONVERTIP ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        
        /// <summary>
        /// Reports null as the integer 1 and anything else as 0, instead of a bool.
        /// </summary>
        public int IsNull(object obj)
        {
             return (obj == null) ? 1 : 0;
        }
        
        /// <summary>
        /// Static, so one section is shared by all instances of this module in the program.
        /// </summary>
        private static CCriticalSection g_criticalSection = new CCriticalSection();
        
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
        }
        
        /// <summary>
        /// Wraps CEvent so that Reset, Set and Wait return 1 for true and 0 for false instead of a
        /// bool.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() {}
            public void Close() { base.Close(); }
            public int Reset() { return base.Reset() ? 1 : 0; }
            public int Set() { return base.Set() ? 1 : 0; }
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
            /// <summary>
            /// Wraps CMutex in the same way: WaitForMutex returns 1 or 0 instead of a bool.
            /// </summary>
            public class __CMutex__ : CMutex
            {
                public __CMutex__() {}
                public void Close() { base.Close(); }
                public void ReleaseMutex() { base.ReleaseMutex(); }
                public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        
                   
                
            }
            
        
        
        
        
        
    }
    
  
    
}

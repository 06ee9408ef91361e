/*
 * Maps up to twelve stream address strings onto twelve outputs and reports which source each
 * output is playing. When DESTINATION_ element n changes, its value is used as a 1-based index
 * into STREAM_LOCATION_, and that string is copied to STREAM_DESTINATION_ n. When STREAM_ACTIVE_
 * element n changes, its string is compared against all twelve STREAM_LOCATION_ entries, and the
 * matching index is written to DESTINATION_FB_ n. LogosSplusInitialize builds the signal arrays
 * and attaches both change handlers. FunctionMain then waits for initialization and blanks every
 * STREAM_DESTINATION_ output.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using Amib.Threading;
namespace UserModule_STREAM_ROUTING_
{
    public class UserModuleClass_STREAM_ROUTING_ : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        /// <summary>
        /// Join offsets within each signal kind. String inputs take 0–11 for STREAM_LOCATION_ and
        /// 12–23 for STREAM_ACTIVE_, and the analog DESTINATION_ inputs start at 24. On the output
        /// side, STREAM_DESTINATION_ strings take 0–11 and DESTINATION_FB_ analogs take 12–23. For
        /// example, STREAM_ACTIVE_[3] is registered at 12 + 2 = 14.
        /// </summary>
        private const uint STREAM_LOCATION___AnalogSerialInput__ = 0;
        private const uint STREAM_ACTIVE___AnalogSerialInput__ = 12;
        private const uint DESTINATION___AnalogSerialInput__ = 24;
        private const uint STREAM_DESTINATION___AnalogSerialOutput__ = 0;
        private const uint DESTINATION_FB___AnalogSerialOutput__ = 12;
        /// <summary>
        /// All five arrays are indexed 1 to 12, and element n is registered at its offset plus n −
        /// 1. Handlers index them with the same n they receive.
        /// </summary>
        InOutArray<StringInput> STREAM_LOCATION_; 
        InOutArray<StringInput> STREAM_ACTIVE_; 
        InOutArray<AnalogInput> DESTINATION_; 
        InOutArray<StringOutput> STREAM_DESTINATION_;
        InOutArray<AnalogOutput> DESTINATION_FB_;
        private SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// Runs once for each change of a single DESTINATION_ element. It recomputes only the
        /// matching STREAM_DESTINATION_ output from the current STREAM_LOCATION_ strings.
        /// </summary>
        object DESTINATION__OnChange_0(object __EventInfo__)
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs)__EventInfo__;
            try 
                { 
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                ushort CHANGELOCATION = 0;
                
                __context__.SourceCodeLine = 77;
                // This is the 1-based position of the element that changed. For example, a change
                // on DESTINATION_[4] gives 4, so only STREAM_DESTINATION_[4] is written.
                CHANGELOCATION = (ushort) ( Functions.GetLastModifiedArrayIndex ( __eInfo__ ) ) ; 
                __context__.SourceCodeLine = 79;
                // A value of 0 means no source is selected, so the output is cleared instead of
                // indexing STREAM_LOCATION_ with 0.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( DESTINATION_ [ CHANGELOCATION ] . UshortValue == 0 ) )  ) ) 
                    { 
                    __context__.SourceCodeLine = 79;
                    STREAM_DESTINATION_ [ CHANGELOCATION]  .UpdateValue ( ""  ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 82;
                    // The analog value itself is the source index. For example, DESTINATION_[2] =
                    // 5 reads STREAM_LOCATION_[5], and an empty location there clears output 2.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( STREAM_LOCATION_ [ DESTINATION_[ CHANGELOCATION ] .UshortValue ] == "")  ) ) ) 
                        { 
                        __context__.SourceCodeLine = 84;
                        STREAM_DESTINATION_ [ CHANGELOCATION]  .UpdateValue ( ""  ) ; 
                        } 
                    
                    else 
                        {
                        __context__.SourceCodeLine = 88;
                        // The string is copied at the moment of selection. No handler is attached
                        // to STREAM_LOCATION_, so editing a location later does not update outputs
                        // already routed to it until their DESTINATION_ value changes again.
                        STREAM_DESTINATION_ [ CHANGELOCATION]  .UpdateValue ( STREAM_LOCATION_ [ DESTINATION_[ CHANGELOCATION ] .UshortValue ]  ) ; 
                        }
                    
                    }
                
                }
                
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__eInfo__); }
            return this;
            
        }
        
    /// <summary>
    /// Runs once for each change of a single STREAM_ACTIVE_ element. It turns that reported stream
    /// string back into a source index on DESTINATION_FB_.
    /// </summary>
    object STREAM_ACTIVE__OnChange_1(object __EventInfo__)
    
        { 
        SignalEventArgs __eInfo__ = (SignalEventArgs)__EventInfo__;
        try 
            { 
            SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
            ushort CHANGELOCATION = 0;
            ushort J = 0;
            
            __context__.SourceCodeLine = 97;
            CHANGELOCATION = (ushort) ( Functions.GetLastModifiedArrayIndex ( __eInfo__ ) ) ; 
            __context__.SourceCodeLine = 99;
            // An empty active string reports source 0, meaning nothing is playing.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( STREAM_ACTIVE_ [ CHANGELOCATION ] == ""))  ) ) 
                { 
                __context__.SourceCodeLine = 99;
                DESTINATION_FB_ [ CHANGELOCATION]  .Value = (ushort) ( 0 ) ; 
                } 
            
            else 
                {
                __context__.SourceCodeLine = 102;
                {
                    int __FN_FORSTART_VAL__1 = (int) ( 1 ) ; 
                    int __FN_FOREND_VAL__1 = (int)12; 
                    int __FN_FORSTEP_VAL__1 = (int)1; 
                    // Walks all twelve locations, J = 1 to 12, comparing each as a string.
                    for ( J  = (ushort) ( __FN_FORSTART_VAL__1 ) ; (__FN_FORSTEP_VAL__1 > 0)  ? ( (J  >= __FN_FORSTART_VAL__1) && (J  <= __FN_FOREND_VAL__1) ) : ( (J  <= __FN_FORSTART_VAL__1) && (J  >= __FN_FOREND_VAL__1) ) ; J  += (ushort)__FN_FORSTEP_VAL__1) 
                        { 
                        __context__.SourceCodeLine = 104;
                        // The loop does not stop at the first match, so the highest matching index
                        // wins. For example, if locations 3 and 7 hold the same string, feedback
                        // becomes 7. If nothing matches, DESTINATION_FB_ keeps whatever value it
                        // had before.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( STREAM_ACTIVE_ [ CHANGELOCATION ] == STREAM_LOCATION_ [ J ]))  ) ) 
                            { 
                            __context__.SourceCodeLine = 106;
                            DESTINATION_FB_ [ CHANGELOCATION]  .Value = (ushort) ( J ) ; 
                            } 
                        
                        __context__.SourceCodeLine = 102;
                        } 
                    
                    } 
                
                }
            
            }
            
        catch (Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__eInfo__); }
        return this;
        
    }
    
/// <summary>
/// Startup entry point. It blanks all twelve routed outputs so none carries a value before any
/// DESTINATION_ change arrives.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    ushort I = 0;
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        
        __context__.SourceCodeLine = 116;
        // Blocks until the signal arrays from LogosSplusInitialize exist, so the loop below can
        // index them.
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 118;
        {
            int __FN_FORSTART_VAL__1 = (int) ( 1 ) ; 
            int __FN_FOREND_VAL__1 = (int)12; 
            int __FN_FORSTEP_VAL__1 = (int)1; 
            for ( I  = (ushort) ( __FN_FORSTART_VAL__1 ) ; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORSTART_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORSTART_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 118;
                STREAM_DESTINATION_ [ I]  .UpdateValue ( ""  ) ; 
                __context__.SourceCodeLine = 118;
                } 
            
            }
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    return __obj__;
    }
    
/// <summary>
/// Creates every input and output array, registers each element under its join offset in the
/// base-class lists, and attaches change handlers. It must finish before FunctionMain can use the
/// arrays.
/// </summary>
public override void LogosSplusInitialize()
{
    SocketInfo __socketinfo__ = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
    _SplusNVRAM = new SplusNVRAM( this );
    
    DESTINATION_ = new InOutArray<AnalogInput>( 12, this );
    for( uint i = 0; i < 12; i++ )
    {
        // The first argument is this element's own join (offset + i). It is stored at i + 1 to
        // keep the arrays 1-based.
        DESTINATION_[i+1] = new AnalogInput( DESTINATION___AnalogSerialInput__ + i, DESTINATION___AnalogSerialInput__, this );
        m_AnalogInputList.Add( DESTINATION___AnalogSerialInput__ + i, DESTINATION_[i+1] );
    }
    
    DESTINATION_FB_ = new InOutArray<AnalogOutput>( 12, this );
    for( uint i = 0; i < 12; i++ )
    {
        DESTINATION_FB_[i+1] = new AnalogOutput( DESTINATION_FB___AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( DESTINATION_FB___AnalogSerialOutput__ + i, DESTINATION_FB_[i+1] );
    }
    
    STREAM_LOCATION_ = new InOutArray<StringInput>( 12, this );
    for( uint i = 0; i < 12; i++ )
    {
        STREAM_LOCATION_[i+1] = new StringInput( STREAM_LOCATION___AnalogSerialInput__ + i, STREAM_LOCATION___AnalogSerialInput__, 256, this );
        m_StringInputList.Add( STREAM_LOCATION___AnalogSerialInput__ + i, STREAM_LOCATION_[i+1] );
    }
    
    STREAM_ACTIVE_ = new InOutArray<StringInput>( 12, this );
    for( uint i = 0; i < 12; i++ )
    {
        STREAM_ACTIVE_[i+1] = new StringInput( STREAM_ACTIVE___AnalogSerialInput__ + i, STREAM_ACTIVE___AnalogSerialInput__, 256, this );
        m_StringInputList.Add( STREAM_ACTIVE___AnalogSerialInput__ + i, STREAM_ACTIVE_[i+1] );
    }
    
    STREAM_DESTINATION_ = new InOutArray<StringOutput>( 12, this );
    for( uint i = 0; i < 12; i++ )
    {
        STREAM_DESTINATION_[i+1] = new StringOutput( STREAM_DESTINATION___AnalogSerialOutput__ + i, this );
        m_StringOutputList.Add( STREAM_DESTINATION___AnalogSerialOutput__ + i, STREAM_DESTINATION_[i+1] );
    }
    
    
    // Handlers are attached only after every array is built, because each handler reads other
    // arrays as well as its own. The same delegate serves all twelve elements and tells them apart
    // through the event's array index.
    for( uint i = 0; i < 12; i++ )
    {
        DESTINATION_[i+1].OnAnalogChange.Add( new InputChangeHandlerWrapper( DESTINATION__OnChange_0, false ) ); 
    }
    
    for( uint i = 0; i < 12; i++ )
    {
        STREAM_ACTIVE_[i+1].OnSerialChange.Add( new InputChangeHandlerWrapper( STREAM_ACTIVE__OnChange_1, false ) ); 
    }
    
    // The NVRAM structure declares no fields here, so nothing is kept across restarts by this
    // module.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    NVRAM = _SplusNVRAM;
    
}

public override void LogosSimplSharpInitialize()
{
    
    
}

public UserModuleClass_STREAM_ROUTING_ ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
/// <summary>
/// Returns 1 for null and 0 otherwise, giving an integer result instead of a bool.
/// </summary>
public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
[SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    
    
}

/// <summary>
/// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of true or false.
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
/// Wraps CMutex so that WaitForMutex returns 1 or 0 instead of a bool. Close and ReleaseMutex pass
/// straight through to the base class.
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

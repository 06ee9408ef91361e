// Stand-in for the Crestron processor's SIMPL+ runtime, Crestron.Logos.SplusObjects: the module base class, its
// signals and their arrays, as the compiled S+ modules call them. The host's side (UpdateValue and Pulse on inputs,
// Changed and ToString on outputs) is what the SIMPL program that loads a module does with the signals it wires.
using System;
using System.Collections;
using System.Collections.Generic;
using Crestron.Logos.SplusLibrary;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding { eEncodingASCII }

    public delegate object InputChangeHandler(object eventInfo);

    public class InputChangeHandlerWrapper
    {
        public readonly InputChangeHandler Handler;

        public InputChangeHandlerWrapper(InputChangeHandler handler, bool unused)
        {
            Handler = handler;
        }
    }

    public class SignalEventArgs : EventArgs
    {
        public readonly Signal Signal;

        public SignalEventArgs(Signal signal)
        {
            Signal = signal;
        }
    }

    public abstract class Signal
    {
        public readonly uint Index;
        public readonly uint ArrayStart;
        public event Action Changed;

        protected Signal(uint index, uint arrayStart)
        {
            Index = index;
            ArrayStart = arrayStart;
        }

        protected void Change()
        {
            if (Changed != null)
                Changed();
        }

        /// <summary>
        /// Handlers run one after another on the thread that called UpdateValue or Pulse, so the
        /// event has been fully handled when that call returns. The SIMPL+ runtime on a processor
        /// runs event handlers on threads of their own.
        /// </summary>
        protected void Run(List<InputChangeHandlerWrapper> handlers)
        {
            foreach (InputChangeHandlerWrapper wrapper in handlers)
                wrapper.Handler(new SignalEventArgs(this));
        }
    }

    public class DigitalInput : Signal
    {
        public readonly List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();

        public DigitalInput(uint index, SplusObject owner) : base(index, index) { }

        public void Pulse()
        {
            Run(OnDigitalPush);
        }
    }

    public class AnalogInput : Signal
    {
        public readonly List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();
        public ushort UshortValue { get; private set; }

        public AnalogInput(uint index, uint arrayStart, SplusObject owner) : base(index, arrayStart) { }

        public void UpdateValue(ushort value)
        {
            UshortValue = value;
            Run(OnAnalogChange);
        }
    }

    public class StringInput : Signal
    {
        public readonly List<InputChangeHandlerWrapper> OnSerialChange = new List<InputChangeHandlerWrapper>();
        private string text = "";

        public StringInput(uint index, int length, SplusObject owner) : base(index, index) { }

        public StringInput(uint index, uint arrayStart, int length, SplusObject owner) : base(index, arrayStart) { }

        public void UpdateValue(string value)
        {
            text = value;
            Run(OnSerialChange);
        }

        public override string ToString()
        {
            return text;
        }

        public static implicit operator string(StringInput input)
        {
            return input.text;
        }

        public static bool operator ==(StringInput input, string value)
        {
            return input.text == value;
        }

        public static bool operator !=(StringInput input, string value)
        {
            return input.text != value;
        }

        public override bool Equals(object obj)
        {
            return obj is StringInput && ((StringInput)obj).text == text;
        }

        public override int GetHashCode()
        {
            return text.GetHashCode();
        }
    }

    public class Output<T> : Signal
    {
        private T value;

        protected Output(uint index, T value) : base(index, index)
        {
            this.value = value;
        }

        public T Value
        {
            get { return value; }
            set
            {
                if (Equals(this.value, value))
                    return;
                this.value = value;
                Change();
            }
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    public class DigitalOutput : Output<ushort>
    {
        public DigitalOutput(uint index, SplusObject owner) : base(index, 0) { }
    }

    public class AnalogOutput : Output<ushort>
    {
        public AnalogOutput(uint index, SplusObject owner) : base(index, 0) { }
    }

    public class StringOutput : Output<string>
    {
        public StringOutput(uint index, SplusObject owner) : base(index, "") { }

        public void UpdateValue(string value)
        {
            Value = value;
        }
    }

    public class InOutArray<T> : IEnumerable<T>
    {
        private readonly T[] items;

        public InOutArray(int count, SplusObject owner)
        {
            items = new T[count];
        }

        public T this[uint index]
        {
            get { return items[index - 1]; }
            set { items[index - 1] = value; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class CrestronString
    {
        /// <summary>
        /// Keeps neither text nor length, unlike the SIMPL+ runtime's CrestronString, which holds a
        /// string of up to the given length.
        /// </summary>
        public CrestronString(CrestronStringEncoding encoding, int length, SplusObject owner) { }
    }

    public abstract class SplusObject
    {
        protected Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        protected Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected SplusStructureBase NVRAM;

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding) { }

        public virtual void LogosSplusInitialize() { }

        public virtual void LogosSimplSharpInitialize() { }

        public virtual object FunctionMain(object obj)
        {
            return obj;
        }

        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args)
        {
            return new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusFunctionMainStartCode()
        {
            return new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode()
        {
            return new SplusExecutionContext();
        }

        protected void ObjectCatchHandler(Exception exception)
        {
            Console.WriteLine(exception);
        }

        protected void ObjectFinallyHandler() { }

        protected void ObjectFinallyHandler(SignalEventArgs args) { }

        // The host starts FunctionMain once every module is initialized.
        protected void WaitForInitializationComplete() { }

        protected void Trace(string format, params object[] args)
        {
            Console.Write(format, args);
        }
    }
}

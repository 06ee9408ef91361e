// The host's part: what the SIMPL program that loads the modules does on a control processor. It starts
// MATROXCONVERTIP and STREAM_ROUTING_, sets their inputs from typed lines "<MODULE> <INPUT> [value]"
// and prints each change of their outputs as "<MODULE> <OUTPUT> = <value>".
using System;
using System.Collections.Generic;
using System.Reflection;
using Crestron.Logos.SplusObjects;
using UserModule_MATROXCONVERTIP;
using UserModule_STREAM_ROUTING_;

public class Host
{
    /// <summary>
    /// Maps each signal field's name to its signal; array fields get one entry per element, keyed
    /// by field name plus a one-based index.
    /// </summary>
    private readonly Dictionary<string, Signal> Signals = new Dictionary<string, Signal>();

    public Host(string name, SplusObject module)
    {
        // Runs before the fields are scanned, so only signals present after this call are
        // registered.
        module.LogosSplusInitialize();
        foreach (FieldInfo field in module.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            object value = field.GetValue(module);
            if (value is Signal)
                Signals[field.Name] = (Signal)value;
            if (value is IEnumerable<Signal>)
            {
                // Numbering starts at 1, so the first element of a field named X is keyed "X[1]".
                uint index = 1;
                foreach (Signal signal in (IEnumerable<Signal>)value)
                    Signals[field.Name + "[" + index++ + "]"] = signal;
            }
        }
        // Handlers attach before the remaining initialization and FunctionMain, so output changes
        // made during start-up are printed too.
        foreach (KeyValuePair<string, Signal> signal in Signals)
            signal.Value.Changed += () => Console.WriteLine(name + " " + signal.Key + " = " + signal.Value);
        module.LogosSimplSharpInitialize();
        module.FunctionMain(null);
    }

    public string this[string output]
    {
        get { return Signals[output].ToString(); }
    }

    public void Set(string input, string value)
    {
        Signal signal = Signals[input];
        // Any signal that is neither string nor analog is pulsed and the value is ignored; if it
        // is not a DigitalInput either, the cast throws.
        if (signal is StringInput)
            ((StringInput)signal).UpdateValue(value);
        else if (signal is AnalogInput)
            ((AnalogInput)signal).UpdateValue(ushort.Parse(value));
        else
            ((DigitalInput)signal).Pulse();
    }
}

public static class Program
{
    public static void Main()
    {
        Dictionary<string, Host> hosts = new Dictionary<string, Host>();
        hosts["MATROXCONVERTIP"] = new Host("MATROXCONVERTIP", new UserModuleClass_MATROXCONVERTIP("MATROXCONVERTIP", "1", CrestronStringEncoding.eEncodingASCII));
        hosts["STREAM_ROUTING_"] = new Host("STREAM_ROUTING_", new UserModuleClass_STREAM_ROUTING_("STREAM_ROUTING_", "2", CrestronStringEncoding.eEncodingASCII));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A limit of three keeps spaces inside the value, so "M IN a b" gives the value "a b".
            string[] words = line.Split(' ', 3);
            try
            {
                // An absent value becomes "", which ushort.Parse rejects for analog inputs; a line
                // without an input name throws on words[1].
                hosts[words[0]].Set(words[1], words.Length > 2 ? words[2] : "");
            }
            catch (Exception e)
            {
                // Bad lines are reported and the loop goes on reading.
                Console.WriteLine(line + ": " + e.Message);
            }
        }
    }
}

// Stand-in for the Crestron processor's SIMPL+ runtime, Crestron.Logos.SplusLibrary: the functions and the
// bookkeeping classes that the compiled S+ modules call.
using System;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        public static bool TestForTrue(int value)
        {
            return value != 0;
        }

        public static int BoolToInt(bool value)
        {
            return value ? 1 : 0;
        }

        public static int Not(int value)
        {
            return value == 0 ? 1 : 0;
        }

        public static int GetLastModifiedArrayIndex(SignalEventArgs args)
        {
            return (int)(args.Signal.Index - args.Signal.ArrayStart + 1);
        }
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine;
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject owner) { }

        public void PopulateCustomAttributeList(bool value) { }
    }

    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int index, bool value, bool array) { }
    }

    public class SocketInfo
    {
        public bool ResolveHostName;

        public SocketInfo(int count, SplusObject owner) { }
    }

    public static class InitialParametersClass
    {
        public static bool ResolveHostName;
    }
}

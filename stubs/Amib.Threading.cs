// Stand-in for the processor's Amib.Threading: Stream Routing imports the namespace and uses nothing from it.
namespace Amib.Threading { }

/*
 * An internal enum of six states numbered 0 to 5; Default is 0, so an unset OverhaulState reads as
 * Default.
 */
namespace EUtil
{
    internal enum OverhaulState
    {
        Default = 0,
        Normal = 1,
        Regular = 2,
        Temporary = 3,
        Emergency = 4,
        Server = 5
    }
}

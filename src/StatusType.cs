/*
 * Lists row statuses with fixed values; Empty is zero, so it is the enum's default.
 */
namespace Nokia.CareSuite.PlugIns.MultiSoftwareUpdate
{
    internal enum StatusType
    {
        Empty = 0,
        Warning = 1,
        Error = 2,
        Info = 3,
        Product = 4,
        Progress = 5,
        Download = 6,
        UserInteraction = 7,
        AdvancedUserInteraction = 8,
        InputUserInteraction = 9
    }
}

/*
 * Lists worklist validity states; Valid is value zero, and the last value combines the two failure
 * cases before it.
 */
namespace Ident.Setup.Utility
{
    public enum WorklistState
    {
        Valid,
        InvalidSamples,
        UnclearSamples,
        DeactivatedOrExpiredAssayProfile,
        InvalidAssayKit,
        DeactivatedOrExpiredAssayProfileAndInvalidAssayKit
    }
}

/*
 * The stages a work passes through in review. The rejection states send it back to an earlier
 * stage. Values are numbered by position, so adding a member in the middle renumbers the ones
 * after it.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Works;
public enum WorkStatus
{
    None,
    InsertImage,
    DataChecking,
    InsertingData,
    RejectedToInsertImage,
    ConfirmInsertedData,
    ReviewData,
    RejectToInsertingData,
    ReviewSuspiciousData,
    RejectToReviewData,
    ConfirmSuspiciousData,
    SetAccessLevel,
    FinalConfirm,
    Confirmed,
    Returned
}

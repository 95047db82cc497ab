/// <summary>
/// Result codes the server sends in its reply; 0 is success. Those the client shows
/// (Helper.ShowOpFeedback) are their OperationFeedback row.
/// </summary>
public enum EMobileUnionRst
{
    EMobileUnionQrySucceed = 0,
    EMobileUnionQryNotInUnion = 1,
    EMobileUnionShopQrySucceed = 2,
    EMobileUnionGetApplyListSucceed = 3,
    EMobileUnionCreateSucceed = 1002101,
    EMobileUnionGetApplyListNoProperApply = 5,
    EMobileUnionEnterSucceed = 6,
    EMobileUnionEnterWaitAgree = 1002007,
    EMobileUnionEnterFailedLevel = 1002102,
    // The client's own text for it (ChatLink: already in a union).
    EMobileUnionOpAlreadyInOtherUnion = 1002035,
    EMobileUnionSearchSucceed = 10,
    EMobileUnionGetUnionListSucceed = 11,
    EMobileUnionGetUnionListNoProperUnion = 12,
    EMobileUnionOpSucceed = 1002103,
    EMobileUnionOpAccuseCondFailed = 1002104,
    EMobileUnionDonateSucceed = 1002105,
    EMobileUnionShopBuySucceed = 1002106,
}

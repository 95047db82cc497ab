/// <summary>
/// Result codes the server sends in its reply; 0 is success.
/// </summary>
public enum EMobileUnionRst
{
    EMobileUnionQrySucceed = 0,
    EMobileUnionQryNotInUnion = 1,
    EMobileUnionShopQrySucceed = 2,
    EMobileUnionGetApplyListSucceed = 3,
    EMobileUnionCreateSucceed = 4,
    EMobileUnionGetApplyListNoProperApply = 5,
    EMobileUnionEnterSucceed = 6,
    EMobileUnionEnterWaitAgree = 7,
    EMobileUnionEnterFailedLevel = 8,
    // The client's own text for it (ChatLink: already in a union).
    EMobileUnionOpAlreadyInOtherUnion = 1002035,
    EMobileUnionSearchSucceed = 10,
    EMobileUnionGetUnionListSucceed = 11,
    EMobileUnionGetUnionListNoProperUnion = 12,
    EMobileUnionOpSucceed = 13,
    EMobileUnionOpAccuseCondFailed = 14,
    EMobileUnionDonateSucceed = 15,
    EMobileUnionShopBuySucceed = 16,
}

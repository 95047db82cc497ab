/// <summary>
/// Union operations numbered 0 to 12: approving or denying applications, disbanding, quitting,
/// accusing, kicking, editing text, transferring ownership, and elite or vice owner changes.
/// </summary>
public enum EMobileUnionOpType
{
    EUnionOpApproveApply = 0,
    EUnionOpDenyApply = 1,
    EUnionOpDisbandUnion = 2,
    EUnionOpQuit = 3,
    EUnionOpAccuse = 4,
    EUnionOpKickMember = 5,
    EUnionOpModifyUnionDesc = 6,
    EUnionOpTransferOwnership = 7,
    EUnionOpCancelElite = 8,
    EUnionOpSetElite = 9,
    EUnionOpCancelViceOwner = 10,
    EUnionOpSetViceOwner = 11,
    EUnionOpModifyApplyCond = 12,
}

public enum EFriendRstType
{
    // Its OperationFeedback row: the action points received.
    EFriendRstType_RecvAPSuccess = 67001,
}

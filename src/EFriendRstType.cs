public enum EFriendRstType
{
    EFriendRstType_RecvAPSuccess = 0,
}

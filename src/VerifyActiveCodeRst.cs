/// <summary>
/// Handler of the server's answer to an activation code check (0 is success).
/// </summary>
public delegate void VerifyActiveCodeRst(int errorCode);

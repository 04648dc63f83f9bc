class webLogin
{
    /// <summary>
    /// 请求结果
    /// </summary>
    public string ret;
    /// <summary>
    /// 失败原因
    /// </summary>
    public string msg;
    /// <summary>
    /// 用户ID
    /// </summary>
    public int uid;
    public string sid;
}

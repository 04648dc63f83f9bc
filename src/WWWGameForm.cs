/*
 * Builds Unity WWW POST requests from fields collected with AddField, which stores each one in
 * ArgList and appends a name=value line to a log text. WWWGameLogicForm posts to host +
 * "index.php". It serializes ArgList to JSON, passes that through the supplied encrypt function
 * and sends the result as data alongside the session token. WWWGameLoginForm posts to host +
 * "melvofenApi.php" and sends each field as plain text. Fields must be added before Require is
 * called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class WWWGameFormBase:IWWWExtraForm
{
    private string m_args = "Post Msg:";

    protected WWWGameFormBase(string host)
    {
        Host = host;
        ArgList = new Dictionary<string, object>();
    }

    public void AddField(string fieldName, object value)
    {
        m_args += string.Format("\n{0}={1}", fieldName, value);
        // Dictionary.Add throws ArgumentException on a duplicate field name, after that name has
        // already been appended to the log text.
        ArgList.Add(fieldName, value);
    }

    public string Host { get; private set; }

    public virtual string Args
    {
        get { return m_args; }
    }

    public bool Slice
    {
        get;
        set;
    }

    public Dictionary<string, object> ArgList { get; private set; }

    public abstract UnityEngine.WWW Require();
}

public class WWWGameLogicForm : WWWGameFormBase
{
    private readonly string m_session;
    private readonly Func<string, string> m_encrypt;

    public WWWGameLogicForm(string host, string session,
        Func<string, string> encrypt) : base(host + "index.php")
    {
        m_session = session;
        m_encrypt = encrypt;
    }

    public string EncryptMsg { get; private set; }
    public string JsonMsg { get; private set; }

    public bool IsRepeat { get; set; }

    public override UnityEngine.WWW Require()
    {
        JsonMsg = LitJson.JsonMapper.ToJson(ArgList);
        EncryptMsg = m_encrypt(JsonMsg);
        var from = new UnityEngine.WWWForm();
        if (IsRepeat)
        {
            from.AddField("_res", 1);
        }
        Debug.Log("EncryptMsg:" + EncryptMsg);
        from.AddField("sessionToken", m_session);
        from.AddField("data", EncryptMsg);
        from.headers["Connection"] = "keep-alive";
        return new UnityEngine.WWW(Host, from);
    }

    public override string Args
    {
        get
        {
            // EncryptMsg is set only inside Require, so this text shows empty data until Require
            // has run.
            string arg = (!IsRepeat) ? string.Empty : "\n_res=1";
            return "Arg:" + base.Args + "\nsessionToken:" + m_session +
                "\ndata:" + EncryptMsg + arg;
        }
    }
}

public class WWWGameLoginForm : WWWGameFormBase
{
    public WWWGameLoginForm(string host)
        : base(host + "melvofenApi.php")
    {

    }

    public override UnityEngine.WWW Require()
    {
        var from = new UnityEngine.WWWForm();

        foreach (var kvp in ArgList)
        {
            // A null field value throws NullReferenceException here.
            from.AddField(kvp.Key, kvp.Value.ToString());
        }

        return new UnityEngine.WWW(Host, from);
    }
}

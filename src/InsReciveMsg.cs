/// <summary>
/// Base type for received Ins messages, adding an integer code field.
/// </summary>
public class InsReciveMsg : NetReciveMsg
{
	public int code;
}

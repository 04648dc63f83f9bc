/*
 * Base type for received chat messages, adding an integer code field.
 */
using LitJson;

public class ChatReciveMsg : NetReciveMsg
{
    public int code;
}

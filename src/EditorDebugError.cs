/*
 * Builds one-line error texts of the form "ERROR <type>: ..." in one shared StringBuilder and,
 * when the caller's flag is set, passes them to UserAnalytics.PushMessageSent. Each public method
 * appends its text, then calls SendMessage, which empties the buffer whether or not it sent.
 */
using UnityEngine;
using System.Text;

public static class EditorDebugError
{
    static StringBuilder sb;

    static EditorDebugError()
    {
        sb = new StringBuilder();
    }

    public static void ComponentIsNull(System.Type type, System.Type component, bool IsSendAnalytics)
    {
        sb.Append("ERROR ").Append(type).Append(": Component ").Append(component).Append(" is null");
        SendMessage(IsSendAnalytics);
    }

    public static void DublicateScript(System.Type type, GameObject firstGo, GameObject curGo, bool IsSendAnalytics = true)
    {
        // A missing or destroyed GameObject tests false, so an empty name is appended instead of
        // reading its name.
        sb.Append("ERROR ").Append(type).Append(": Dublicate on ").Append(curGo ? curGo.name : string.Empty).Append(". First on ").Append(firstGo ? firstGo.name : string.Empty);
        SendMessage(IsSendAnalytics);
    }

    static void SendMessage(bool send)
    {
        if (send)
        {
            UserAnalytics.PushMessageSent(sb.ToString());
        }

        // Clearing here keeps the next message from starting with this one's text.
        sb.Remove(0, sb.Length);
    }

    public static void ObjectIsNull(System.Type type, string name, bool IsSendAnalytics)
    {
        sb.Append("ERROR ").Append(type).Append(": Object ").Append(name).Append(" is null");
        SendMessage(IsSendAnalytics);
    }

    public static void AnyError(System.Type type, string sendText, bool IsSendAnalytics = true)
    {
        sb.Append("ERROR ").Append(type).Append(": ").Append(sendText);
        SendMessage(IsSendAnalytics);
    }
}

/// <summary>
/// Two forms of a message for the user: Message, or MessageWithIcon.
/// </summary>
public enum TypeMessageForUser
{
    Message,
    MessageWithIcon
}

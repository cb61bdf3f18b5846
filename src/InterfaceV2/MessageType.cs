/*
 * Three message kinds: FirstMessage 0, On 1, Off 2.
 */
namespace InterfaceV2
{
    public enum MessageType
    {
        FirstMessage,
        On,
        Off
    }
}

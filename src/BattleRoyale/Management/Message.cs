/*
 * Holds one chat message's text and its kind, and PlayerMessage is the only kind.
 */
namespace BattleRoyale.Management {
    public class Message {
        public string text;
        public MessageType messageType;

        public enum MessageType {
            PlayerMessage
        }
    }
}

/*
 * Message reporting whether a circuit was completed successfully, through the Successed flag.
 */
namespace Assets.Messages
{
    public class CircuitCompleteMessage
    {
        public bool Successed { get; set; }
    }
}

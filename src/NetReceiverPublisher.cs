public class NetReceiverPublisher
{
}

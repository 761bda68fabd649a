/*
 * Contract for sending a method name with a byte payload over TCP, synchronously or
 * asynchronously.
 */
namespace CocService {
    public interface TcpChannel {
        void send(string method, byte[] buff, bool isAsynchronous);
    }
}

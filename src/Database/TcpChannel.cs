/*
 * Contract for sending a method name and byte payload over TCP, synchronously or asynchronously.
 */
namespace Database { 
public interface TcpChannel {
    void send(string method, byte[] buff, bool isAsynchronous);
}
}

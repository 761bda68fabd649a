/*
 * Contract for pushing a raw byte buffer out over a TCP connection.
 */
namespace AniObject {
    public interface TcpChannel {
        void send(byte[] buff);
    }
}

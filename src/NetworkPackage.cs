/*
 * Wraps one request. exec writes the payload with a length prefix, sends it through Tcp with the
 * method name, and passes the reply to the service by class id. It also keeps byte and timing
 * statistics for each package. It holds _channel._workingCount raised for the length of the call,
 * and CocChannel.send checks that count to cap how many requests are in flight.
 */
using System;
using System.IO;
using Toolkit;

public class NetworkPackage
{
	public const string URL = "gate1.game-server.example";
    public const int gatewayPort = 9999;
	public const int port = 10004;
	public const string resDir = "10004";
	public CocChannel _channel;
    public CocServiceImpl _service;
    public byte[] _buff;
    public long recvBytes;
    public long sendBytes;
    public long longTm;
    public long averageTm;
    public long sendTm;

    public string method;

    public NetworkPackage(string method, CocChannel channel, CocServiceImpl service, byte[] buff)
    {
        this._channel = channel;
        this._service = service;
        this._buff = buff;
        this.method = method;
    }

    public void exec()
    {
        // sendTm counts exec calls on this instance and is the divisor for averageTm.
        this.sendTm += 1L;
        this._channel._workingCount++;
        MemoryStream data = new MemoryStream();
        MemoryStream stream = new MemoryStream();
        try
        {
            B2Output out2 = new B2Output(stream);
            // The frame is the payload length as an int followed by the payload bytes.
            B2Serial.writeInt(out2, this._buff.Length);
            out2.write(this._buff);

            sendBytes += (long) this._buff.Length;
            long tick = DateTime.Now.ToFileTime();

			byte[] buf = Tcp.Instance(NetworkPackage.URL, NetworkPackage.port).request(method, stream.ToArray(), 5);

            // A null or empty reply returns with no dispatch and no error callback; finally still
            // decrements the counter.
            if ((buf == null) || (buf.Length <= 0))
            {
                return;
            }
            recvBytes += (long) buf.Length;
            long currTick = DateTime.Now.ToFileTime();
            long offset = currTick - tick;
            // Offsets are in 100 ns file-time ticks, and longTm keeps the largest offset seen.
            longTm = (longTm<offset)? offset : longTm;
            // Example: the first reply of 400 ticks stores 400; a second reply of 600 with sendTm
            // 2 gives (400+600)/2 = 500.
            averageTm = (averageTm<=0)? offset : (averageTm + offset) / sendTm;
            data.Write(buf, 0, buf.Length);
            data.Position = 0L;
            B2Input input = new B2Input(data);
            int classId = input.readInt();
            CocService.ReturnStatus status = CocService.ReturnStatus.readInstance(input);
            // Rewinding and skipping the class id leaves the input positioned at the status record
            // when it is passed to disp.
            data.Position = 0L;
            input.readInt();

			// 假如是服务器返回特殊的错误码
            if ((status != null) && (status.succ == -1))
            {
				Main.outOfNetWork(status.msg);
				TaklingData.self.OnError(status.msg);
                throw new CMDException(status.msg);
            }
            this._service.disp(classId, input);
        }
        catch (Exception exception)
        {
            this._service.onError(exception);
        }
        finally
        {
            this._channel._workingCount--;
        }
    }
}

/*
 * Channel that wraps each send in a NetworkPackage for Net.sigleExec and reports an IOException to
 * the service instead.
 */
using System.IO;
using Toolkit;

public class CocChannel : CocService.TcpChannel
{
    public int _workingCount;
    public CocServiceImpl _service;

    public void send(string method, byte[] buff, bool isAsynchronous)
    {
        // NetworkPackage.exec raises and lowers _workingCount, so requests fail once 33 or more
        // are mid-execution.
        if (this._workingCount <= 32)
        {
            NetworkPackage pack = new NetworkPackage(method, this, this._service, buff);
            Net.sigleExec(pack);
        }
        else
        {
            this._service.onError(new IOException("the request exceeds the limit..."));
        }
    }
}

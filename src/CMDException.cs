/*
 * Exception carrying a message, thrown by NetworkPackage.exec when the server returns failure.
 */
using System;

public class CMDException : Exception
{
	public CMDException(string info) : base(info)
    {
    }
}

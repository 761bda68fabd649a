/*
 * Wraps a Stream for byte-level reading and writing, and the subclasses XOR each single-byte read
 * or write with a one-byte key. The encrypting writer puts its key, unmasked, as the first byte,
 * and the reader constructors that take no key read that byte back as their key.
 */
using System ;
using System.IO ;

namespace Toolkit
{
	public class B2Input
	{
		protected Stream input ;
		
		public B2Input (byte[] buff)
		{
			input = new MemoryStream(buff) ;
		}
		
		public B2Input(Stream input2)
		{
			input = input2 ;
		}
		
		public virtual int read ()
		{
			int b = input.ReadByte () ;
			if (b < 0) throw new EndOfStreamException () ;
			// Returns the byte as signed, so 200 comes back as -56; end of stream throws instead
			// of returning -1.
			return (sbyte)b ;
		}
		
		public virtual int peek ()
		{
			int b = read () ;
			// Steps back one byte, so the stream must be seekable; because read is virtual, the
			// XOR subclass makes peek return decoded values.
			input.Position-- ;
			return b ;
		}

		public virtual int read (byte[] buf)
		{
			// Bulk reads are not XORed, even in B2InputEncrypt.
			return input.Read (buf, 0, buf.Length);
		}

		public int readInt ()
		{
			return B2Serial.readInt (this) ;
		}
	}
}

namespace Toolkit
{
	public class B2InputEncrypt : B2Input
	{
		public byte encrypt ;
		
		public B2InputEncrypt (byte[] buf) : base (buf)
		{
			encrypt = (byte)base.read () ;
		}
		
		public B2InputEncrypt (byte[] buf,byte encrypt2) : base (buf)
		{
			encrypt = encrypt2;
		}
		
		public B2InputEncrypt (Stream input2) : base (input2)
		{
			encrypt = (byte)base.read () ;
		}
		
		public B2InputEncrypt (Stream input2,byte encrypt) : base (input2)
		{
			this.encrypt = encrypt;
		}
		
		public override int read ()
		{
			// Stored 0x85 with key 0x0F gives 0x8A, which is returned as -118.
			int b = (byte)base.read () ;
			b ^= encrypt;
			return (sbyte)b ;
		}
	}
}

namespace Toolkit
{
	public class B2Output 
	{
		protected Stream output ;
		
		public B2Output (Stream output2)
		{
			output = output2 ;
		}
		
		public virtual void write (int b)
		{
			output.WriteByte ((byte)b) ;
		}
		
		public virtual void writeInt (int v)
		{
			B2Serial.writeInt (this,v) ;
		}
		
		public virtual void write (byte[] buf)
		{
			output.Write (buf,0,buf.Length);
		}
	}
}

namespace Toolkit
{
	public class B2OutputEncrypt : B2Output
{
	public byte encrypt ;
	
	public B2OutputEncrypt (Stream output2) : base (output2)
	{
		// The key is the low 8 bits of the current tick count, and base.write stores it without
		// the XOR so a reader can recover it.
		encrypt = (byte)(DateTime.Now.Ticks & 0xff);
		base.write (encrypt) ;
	}
	
	public B2OutputEncrypt (Stream output2,byte encrypt) : base (output2)
	{
		this.encrypt = encrypt;
		base.write (encrypt) ;
	}
	
	public override void write (int b)
	{
		b ^= encrypt;
		base.write (b) ;
	}
}
}

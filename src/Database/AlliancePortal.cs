/*
 * Holds one alliance portal row (text and asset names plus an integer width and height) and
 * serializes its seven fields to and from B2 streams in one fixed order. New instances come from
 * readInstance, which wraps bytes or a stream in a B2Input and fills a fresh object. _G is the
 * instance that AlliancePortals gives to readList.
 */
using Toolkit;

namespace Database
{
	//聯盟門戶表
	public class AlliancePortal : B2Serial
	{
		public const int _CID = 676381603;
		// Alliance Portal: ID: ID	
		public int ID;
		// Alliance Portal: 名称: Name	
		public string Name = string.Empty;
		// Alliance Portal: 文本编号: TID	
		public string TID = string.Empty;
		// Alliance Portal: SWF: SWF	
		public string SWF = string.Empty;
		// Alliance Portal: 资源名: ExportName	
		public string ExportName = string.Empty;
		// Alliance Portal: 宽度: Width	
		public int Width;
		// Alliance Portal: 高度: Height	
		public int Height;

		public AlliancePortal()
		{
		}

		public static AlliancePortal _G = new AlliancePortal();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, ID);
			B2Serial.writeString(_out, Name);
			B2Serial.writeString(_out, TID);
			B2Serial.writeString(_out, SWF);
			B2Serial.writeString(_out, ExportName);
			// Width and Height are written last, as ints after the four strings, and readObject
			// must read them in this same position.
			B2Serial.writeInt(_out, Width);
			B2Serial.writeInt(_out, Height);
		}

		public override void readObject(B2Input _in)
		{
			ID = B2Serial.readInt(_in);
			Name = B2Serial.readString(_in);
			TID = B2Serial.readString(_in);
			SWF = B2Serial.readString(_in);
			ExportName = B2Serial.readString(_in);
			Width = B2Serial.readInt(_in);
			Height = B2Serial.readInt(_in);
		}

		public static AlliancePortal readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static AlliancePortal readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		public static AlliancePortal readInstance(B2Input _in) {
			AlliancePortal instance = new AlliancePortal();
			instance.readObject(_in);
			return instance;
		}

		/// <summary>
		/// Because it is declared with new, this hides object.ToString and runs only when called
		/// through a reference typed as AlliancePortal.
		/// </summary>
		public new string ToString()
		{
			return "AlliancePortal[ID=" + this.ID 
				+ ", Name=" + this.Name 
				+ ", TID=" + this.TID 
				+ ", SWF=" + this.SWF 
				+ ", ExportName=" + this.ExportName 
				+ ", Width=" + this.Width 
				+  ", Height=" + this.Height + "]";
		}
	}
}

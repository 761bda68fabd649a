/*
 * Holds one alliance badge row (ID, name and the two icon strings) and serializes it by writing
 * and reading those four fields in the same fixed order. readInstance builds a new badge from
 * bytes, a stream or a B2Input.
 */
using Toolkit;

namespace Database
{
	//聯盟徽章表
	public class AllianceBadge : B2Serial
	{
		public const int _CID = -961372788;
		// Alliance Badge: ID: ID	
		public int ID;
		// Alliance Badge: name: Name	
		public string Name = string.Empty;
		// Alliance Badge: 徽章: IconSWF	
		public string IconSWF = string.Empty;
		// Alliance Badge: 资源名: IconExportName	
		public string IconExportName = string.Empty;

		public AllianceBadge()
		{
		}

		/// <summary>
		/// Shared instance that AllianceBadges passes to readList when it reads the badge list.
		/// </summary>
		public static AllianceBadge _G = new AllianceBadge();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, ID);
			B2Serial.writeString(_out, Name);
			B2Serial.writeString(_out, IconSWF);
			B2Serial.writeString(_out, IconExportName);
		}

		/// <summary>
		/// Reads fields in writeObject's order. The string fields start as string.Empty, so an
		/// instance that has not been read yet holds no nulls.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = B2Serial.readInt(_in);
			Name = B2Serial.readString(_in);
			IconSWF = B2Serial.readString(_in);
			IconExportName = B2Serial.readString(_in);
		}

		public static AllianceBadge readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static AllianceBadge readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		public static AllianceBadge readInstance(B2Input _in) {
			AllianceBadge instance = new AllianceBadge();
			instance.readObject(_in);
			return instance;
		}

		public new string ToString()
		{
			return "AllianceBadge[ID=" + this.ID 
				+ ", Name=" + this.Name 
				+ ", IconSWF=" + this.IconSWF 
				+  ", IconExportName=" + this.IconExportName + "]";
		}
	}
}

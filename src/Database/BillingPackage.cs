/*
 * Holds one billing package row and serializes its ten fields to and from B2 streams in one fixed
 * order. The fields are its ID, names, a Disabled flag, a diamond count, a price, icon and
 * feedback asset names, and a channel string. readInstance wraps bytes or a stream in a B2Input,
 * builds a new object and fills it through readObject. The static _G instance is the one
 * BillingPackages hands to readList.
 */
using Toolkit;

namespace Database
{
	public class BillingPackage : B2Serial
	{
		public const int _CID = 76989803;
		// Billing Package: ID: ID	
		public int ID;
		// Billing Package: name: Name	
		public string Name = string.Empty;
		// Billing Package: 文本编号: TID	
		public string TID = string.Empty;
		// Billing Package: 是否停用: Disabled	
		public bool Disabled;
		// Billing Package: 可以兑换钻石数: Diamonds	
		public int Diamonds;
		// Billing Package: 单价(美元分): USD	
		public int USD;
		// Billing Package: 包裹图标: IconSWF	
		public string IconSWF = string.Empty;
		// Billing Package: iconExportName: IconExportName	
		public string IconExportName = string.Empty;
		// Billing Package: 购买成功反馈: ShopItemExportName	
		public string ShopItemExportName = string.Empty;
		// Billing Package: 渠道平台: qudao	
		public string qudao = string.Empty;

		public BillingPackage()
		{
		}

		public static BillingPackage _G = new BillingPackage();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, ID);
			B2Serial.writeString(_out, Name);
			B2Serial.writeString(_out, TID);
			B2Serial.writeBool(_out, Disabled);
			B2Serial.writeInt(_out, Diamonds);
			// USD is written as an int right after Diamonds, so a price is always a whole number
			// in whatever unit the data uses and cannot carry a fraction.
			B2Serial.writeInt(_out, USD);
			B2Serial.writeString(_out, IconSWF);
			B2Serial.writeString(_out, IconExportName);
			B2Serial.writeString(_out, ShopItemExportName);
			B2Serial.writeString(_out, qudao);
		}

		public override void readObject(B2Input _in)
		{
			ID = B2Serial.readInt(_in);
			Name = B2Serial.readString(_in);
			TID = B2Serial.readString(_in);
			// Disabled is read with readBool in the fourth position, matching writeBool in
			// writeObject. Nothing here checks the flag, so filtering out disabled packages is up
			// to callers.
			Disabled = B2Serial.readBool(_in);
			Diamonds = B2Serial.readInt(_in);
			USD = B2Serial.readInt(_in);
			IconSWF = B2Serial.readString(_in);
			IconExportName = B2Serial.readString(_in);
			ShopItemExportName = B2Serial.readString(_in);
			qudao = B2Serial.readString(_in);
		}

		public static BillingPackage readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static BillingPackage readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		public static BillingPackage readInstance(B2Input _in) {
			BillingPackage instance = new BillingPackage();
			instance.readObject(_in);
			return instance;
		}

		public new string ToString()
		{
			return "BillingPackage[ID=" + this.ID 
				+ ", Name=" + this.Name 
				+ ", TID=" + this.TID 
				+ ", Disabled=" + this.Disabled 
				+ ", Diamonds=" + this.Diamonds 
				+ ", USD=" + this.USD 
				+ ", IconSWF=" + this.IconSWF 
				+ ", IconExportName=" + this.IconExportName 
				+ ", ShopItemExportName=" + this.ShopItemExportName 
				+  ", qudao=" + this.qudao + "]";
		}
	}
}

/*
 * Holds one achievement row and converts it to and from the B2 binary format by writing and
 * reading its ten fields in a fixed order through the B2Serial helpers. The readInstance overloads
 * wrap a byte array or a stream in a B2Input, build a fresh object and fill it with readObject.
 * The shared _G instance is what the Achievements list passes to readList for its elements.
 */
using System;
using Toolkit;

namespace Database
{
	//成就表
	public class Achievement : B2Serial
	{
		/// <summary>
		/// Class identifier constant; GBean adds it to its CMD set, so withIn recognises this
		/// type's tag.
		/// </summary>
		public const int _CID = -879479025;
		// 成就: 编号: ID	
		public int ID;
		// 成就: 后置成就: NextID	爲空時表示該成就無後續成就
		public string NextID = string.Empty;
		// 成就: 文本编号: TID	
		public string TID = string.Empty;
		// 成就: 需要次数: ActionCount	
		public int ActionCount;
		// 成就: 行为类型: Action	
		public int Action;
		/// <summary>
		/// ActionData has no field comment; it is written and read as a string between Action and
		/// ExpReward.
		/// </summary>
		public string ActionData = string.Empty;
		// 成就: 經驗獎勵: ExpReward	
		public int ExpReward;
		// 成就: 鑽石獎勵: DiamondReward	
		public int DiamondReward;
		// 成就: 成就徽章: IconSWF	
		public string IconSWF = string.Empty;
		// 成就: 资源名: IconExportName	
		public string IconExportName = string.Empty;

		public Achievement()
		{
		}

		/// <summary>
		/// This field is public, static and not readonly, so any caller can replace it.
		/// Achievements passes whatever instance is stored here to readList.
		/// </summary>
		public static Achievement _G = new Achievement();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, ID);
			B2Serial.writeString(_out, NextID);
			B2Serial.writeString(_out, TID);
			B2Serial.writeInt(_out, ActionCount);
			B2Serial.writeInt(_out, Action);
			B2Serial.writeString(_out, ActionData);
			B2Serial.writeInt(_out, ExpReward);
			B2Serial.writeInt(_out, DiamondReward);
			B2Serial.writeString(_out, IconSWF);
			B2Serial.writeString(_out, IconExportName);
		}

		/// <summary>
		/// This method must read values in exactly the order writeObject writes them. If a field is
		/// added or moved on one side only, every later value lands in the wrong field.
		/// </summary>
		public override void readObject(B2Input _in)
		{
			ID = B2Serial.readInt(_in);
			NextID = B2Serial.readString(_in);
			TID = B2Serial.readString(_in);
			ActionCount = B2Serial.readInt(_in);
			Action = B2Serial.readInt(_in);
			ActionData = B2Serial.readString(_in);
			ExpReward = B2Serial.readInt(_in);
			DiamondReward = B2Serial.readInt(_in);
			IconSWF = B2Serial.readString(_in);
			IconExportName = B2Serial.readString(_in);
		}

		public static Achievement readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static Achievement readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		public static Achievement readInstance(B2Input _in) {
			Achievement instance = new Achievement();
			instance.readObject(_in);
			return instance;
		}

		public new string ToString()
		{
			return "Achievement[ID=" + this.ID 
				+ ", NextID=" + this.NextID 
				+ ", TID=" + this.TID 
				+ ", ActionCount=" + this.ActionCount 
				+ ", Action=" + this.Action 
				+ ", ActionData=" + this.ActionData 
				+ ", ExpReward=" + this.ExpReward 
				+ ", DiamondReward=" + this.DiamondReward 
				+ ", IconSWF=" + this.IconSWF 
				+  ", IconExportName=" + this.IconExportName + "]";
		}
	}
}

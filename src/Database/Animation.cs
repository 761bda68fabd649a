/*
 * Holds one animation row and moves it through B2 streams, writing and reading eight fields in a
 * fixed order that mixes ints, strings and two bools. The readInstance overloads all end in the
 * B2Input version, which creates a new Animation and calls readObject on it. The static _G is what
 * Animations passes to readList.
 */
using Toolkit;

namespace Database
{
	//动作表
	public class Animation : B2Serial
	{
		public const int _CID = -1172489372;
		// 动作: ID: ID	
		public int ID;
		// 动作: 编号: TID	
		public string TID = string.Empty;
		// 动作: 名称: Name	
		public string Name = string.Empty;
		// 动作: 行为是否需要方向: HasDirections	是否需要方向？ 死亡(1)和移动(4)行为是不需要的,其他都需要
		public bool HasDirections;
		// 动作: 变幅: VariationWeight	变幅是指变化幅度, 
		public int VariationWeight;
		// 动作: 行为播放帧: ActionFrame	受击表现特效用的
		public int ActionFrame;
		// 动作: 資源名: ExportName	
		public string ExportName = string.Empty;
		// 动作: 是否循环播放: Looping	

		public bool Looping;

		public Animation()
		{
		}

		/// <summary>
		/// Shared, mutable static instance that Animations uses when reading its list.
		/// </summary>
		public static Animation _G = new Animation();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, ID);
			B2Serial.writeString(_out, TID);
			B2Serial.writeString(_out, Name);
			// HasDirections is written as a bool between Name and VariationWeight. readObject must
			// call readBool at the same position, or every later field shifts.
			B2Serial.writeBool(_out, HasDirections);
			B2Serial.writeInt(_out, VariationWeight);
			B2Serial.writeInt(_out, ActionFrame);
			B2Serial.writeString(_out, ExportName);
			// Looping is the last value in the record, and readObject's final readBool pairs with
			// this call.
			B2Serial.writeBool(_out, Looping);
		}

		public override void readObject(B2Input _in)
		{
			ID = B2Serial.readInt(_in);
			TID = B2Serial.readString(_in);
			Name = B2Serial.readString(_in);
			HasDirections = B2Serial.readBool(_in);
			VariationWeight = B2Serial.readInt(_in);
			ActionFrame = B2Serial.readInt(_in);
			ExportName = B2Serial.readString(_in);
			Looping = B2Serial.readBool(_in);
		}

		public static Animation readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static Animation readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		public static Animation readInstance(B2Input _in) {
			Animation instance = new Animation();
			instance.readObject(_in);
			return instance;
		}

		public new string ToString()
		{
			return "Animation[ID=" + this.ID 
				+ ", TID=" + this.TID 
				+ ", Name=" + this.Name 
				+ ", HasDirections=" + this.HasDirections 
				+ ", VariationWeight=" + this.VariationWeight 
				+ ", ActionFrame=" + this.ActionFrame 
				+ ", ExportName=" + this.ExportName 
				+  ", Looping=" + this.Looping + "]";
		}
	}
}

/*
 * Serializes one obstacle record: five ints (id, obstacleId, uid, x and y) followed by a long,
 * cooldown. writeObject and readObject use the same order and the same B2Serial call for each
 * field. They must be changed together so that no field is read from another's bytes.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NObstacle : B2Serial
	{
		public const int _CID = 1179052285;
		public int id;
		public int obstacleId;
		public int uid;
		public int x;
		public int y;
		/// <summary>
		/// The only long here, written last through writeLong and read through readLong.
		/// </summary>
		public long cooldown;
		public static NObstacle _G = new NObstacle();
		
		public NObstacle()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, id);
			B2Serial.writeInt(_out, obstacleId);
			B2Serial.writeInt(_out, uid);
			B2Serial.writeInt(_out, x);
			B2Serial.writeInt(_out, y);
			B2Serial.writeLong(_out, cooldown);
		}

		public override void  readObject(B2Input _in)
		{
			id = B2Serial.readInt(_in);
			obstacleId = B2Serial.readInt(_in);
			uid = B2Serial.readInt(_in);
			x = B2Serial.readInt(_in);
			y = B2Serial.readInt(_in);
			cooldown = B2Serial.readLong(_in);
		}
		
		public static NObstacle  readInstance(byte[] _in)
		{
			return NObstacle.readInstance(new B2Input(_in));
		}
		
		public static NObstacle  readInstance(System.IO.Stream _in)
		{
			return NObstacle.readInstance(new B2Input(_in));
		}

		public static NObstacle  readInstance(B2Input _in)
		{
			NObstacle _o = new NObstacle();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			// Example: id=1, obstacleId=2, uid=3, x=4, y=5, cooldown=0 prints those values in that
			// order inside NObstacle[...].
			return "NObstacle[id=" + id + ", obstacleId=" + obstacleId + ", uid=" + uid + ", x=" + x + ", y=" + y + ", cooldown=" + cooldown + "]";
		}
	}
}

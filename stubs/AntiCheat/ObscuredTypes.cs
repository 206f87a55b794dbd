// Stand-in for CodeStage Anti-Cheat's obscured types (CodeStage.AntiCheat.ObscuredTypes): the
// library keeps these values encoded in memory; here they are plain values with the same
// conversions.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		int value;

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt { value = value };
		}

		public static implicit operator int(ObscuredInt obscured)
		{
			return obscured.value;
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}

	public struct ObscuredBool
	{
		bool value;

		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool { value = value };
		}

		public static implicit operator bool(ObscuredBool obscured)
		{
			return obscured.value;
		}

		public override string ToString()
		{
			return value.ToString();
		}
	}
}

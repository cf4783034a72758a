// Stands in for the SilentOrbit.ProtocolBuffers runtime: the wire types of a protobuf key.
namespace SilentOrbit.ProtocolBuffers
{
	public enum Wire
	{
		Varint = 0,
		// the generated code spells it both ways
		VarInt = 0,
		Fixed64 = 1,
		LengthDelimited = 2,
		Fixed32 = 5,
	}
}

// Stands in for the SilentOrbit.ProtocolBuffers runtime: a protobuf field key (field number and wire type).
namespace SilentOrbit.ProtocolBuffers
{
	public class Key
	{
		public uint Field { get; set; }

		public Wire WireType { get; set; }

		public Key(uint field, Wire wireType)
		{
			Field = field;
			WireType = wireType;
		}
	}
}

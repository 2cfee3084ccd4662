/*
 * Defines protobuf-net message contracts that are serialized purely by the tag numbers on their
 * properties: a pair of item id and count, a reply holding one enum result, a pair of attribute
 * type and value, and a record that nests two repeated lists of that attribute pair. No method
 * here calls another. The serializer reads and writes the properties, skipping any value equal to
 * its DefaultValue. Every class holds tags it does not declare in an extension object, so such
 * fields survive a read-then-write round trip.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ProtoMsg
{
	/// <summary>
	/// Both fields are optional varints, so an id or count of 0 is left off the wire and reads back
	/// as 0 from the field's own initial value.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="mjLeafInfo"), Serializable]
	public class mjLeafInfo : IExtensible
	{
		private uint _itemid;

		private uint _num;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="itemid", DataFormat=DataFormat.TwosComplement)]
		public uint itemid
		{
			get
			{
				return this._itemid;
			}
			set
			{
				this._itemid = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="num", DataFormat=DataFormat.TwosComplement)]
		public uint num
		{
			get
			{
				return this._num;
			}
			set
			{
				this._num = value;
			}
		}

		/// <summary>
		/// Gives protobuf-net the store for unknown tags, creating it only when createIfMissing is
		/// true; the other classes repeat this member unchanged.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[ProtoBuf.ProtoContract(Name="stAckErrorBook_SC"), Serializable]
	public class stAckErrorBook_SC : IExtensible
	{
		private ERRBOOK_TYPE _ret;

		private IExtension extensionObject;

		/// <summary>
		/// A ret equal to ERR_OK is not written, and a receiver that gets no ret keeps the field's
		/// initial value, which is the enum's zero value because _ret has no initializer.
		/// </summary>
		[DefaultValue(ERRBOOK_TYPE.ERR_OK), ProtoBuf.ProtoMember(1, IsRequired=false, Name="ret", DataFormat=DataFormat.TwosComplement)]
		public ERRBOOK_TYPE ret
		{
			get
			{
				return this._ret;
			}
			set
			{
				this._ret = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[ProtoBuf.ProtoContract(Name="bookAttr"), Serializable]
	public class bookAttr : IExtensible
	{
		private uint _att_type;

		private uint _att_value;

		private IExtension extensionObject;

		[DefaultValue(0u), ProtoBuf.ProtoMember(1, IsRequired=false, Name="att_type", DataFormat=DataFormat.TwosComplement)]
		public uint att_type
		{
			get
			{
				return this._att_type;
			}
			set
			{
				this._att_type = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="att_value", DataFormat=DataFormat.TwosComplement)]
		public uint att_value
		{
			get
			{
				return this._att_value;
			}
			set
			{
				this._att_value = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[ProtoBuf.ProtoContract(Name="bookInfo"), Serializable]
	public class bookInfo : IExtensible
	{
		private ulong _bookid;

		private uint _baseid;

		private uint _quality;

		private uint _level;

		private uint _exp;

		/// <summary>
		/// The initializer matches DefaultValue(false): false is never written and true goes out as
		/// tag 8 with value 1, so an absent field must read back as false.
		/// </summary>
		private bool _isnew = false;

		/// <summary>
		/// Created once per instance with no setter, so senders fill it with Add and the
		/// deserializer appends into it; an empty list writes nothing and reads back empty, not
		/// null.
		/// </summary>
		private readonly List<bookAttr> _baseAttr = new List<bookAttr>();

		private readonly List<bookAttr> _extraAttr = new List<bookAttr>();

		private IExtension extensionObject;

		[DefaultValue(0uL), ProtoBuf.ProtoMember(1, IsRequired=false, Name="bookid", DataFormat=DataFormat.TwosComplement)]
		public ulong bookid
		{
			get
			{
				return this._bookid;
			}
			set
			{
				this._bookid = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(2, IsRequired=false, Name="baseid", DataFormat=DataFormat.TwosComplement)]
		public uint baseid
		{
			get
			{
				return this._baseid;
			}
			set
			{
				this._baseid = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(3, IsRequired=false, Name="quality", DataFormat=DataFormat.TwosComplement)]
		public uint quality
		{
			get
			{
				return this._quality;
			}
			set
			{
				this._quality = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(4, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
		public uint level
		{
			get
			{
				return this._level;
			}
			set
			{
				this._level = value;
			}
		}

		[DefaultValue(0u), ProtoBuf.ProtoMember(5, IsRequired=false, Name="exp", DataFormat=DataFormat.TwosComplement)]
		public uint exp
		{
			get
			{
				return this._exp;
			}
			set
			{
				this._exp = value;
			}
		}

		/// <summary>
		/// Each element goes out as its own length-delimited entry under tag 6; extraAttr uses tag
		/// 7, so the two lists stay apart on the wire though they share an element type.
		/// </summary>
		[ProtoBuf.ProtoMember(6, Name="baseAttr", DataFormat=DataFormat.Default)]
		public List<bookAttr> baseAttr
		{
			get
			{
				return this._baseAttr;
			}
		}

		[ProtoBuf.ProtoMember(7, Name="extraAttr", DataFormat=DataFormat.Default)]
		public List<bookAttr> extraAttr
		{
			get
			{
				return this._extraAttr;
			}
		}

		[DefaultValue(false), ProtoBuf.ProtoMember(8, IsRequired=false, Name="isnew", DataFormat=DataFormat.Default)]
		public bool isnew
		{
			get
			{
				return this._isnew;
			}
			set
			{
				this._isnew = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}

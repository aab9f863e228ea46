/*
 * Defines three protobuf messages for local storage: an item unlock flag, a player profile, and a
 * per-stage integer. Each message writes only the fields that differ from the proto3 defaults
 * (false, 0, empty string), computes its encoded size by the same rule, and reads fields back by
 * matching wire tags while skipping unknown ones. Descriptors come from LocalReflection at indexes
 * 0, 1 and 2, so the message order there must match. Merging from another instance copies only
 * non-default fields, so a zero, false or empty value never overwrites an existing one that way.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LocalProto {

  #region Messages
  /// <summary>
  /// 元素道具的存储协议
  /// </summary>
  public sealed class ItemDataLocalPB : pb::IMessage<ItemDataLocalPB> {
    /// <summary>
    /// One shared parser per type; its factory gives every parse a fresh instance that
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<ItemDataLocalPB> _parser = new pb::MessageParser<ItemDataLocalPB>(() => new ItemDataLocalPB());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ItemDataLocalPB() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ItemDataLocalPB(ItemDataLocalPB other) : this() {
      // Clone relies on this copy constructor, which copies the only field.
      isUnlock_ = other.isUnlock_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ItemDataLocalPB> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 in the file descriptor's message list; it must stay aligned with the order in
      // which the messages are declared there.
      get { return global::LocalProto.LocalReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ItemDataLocalPB Clone() {
      return new ItemDataLocalPB(this);
    }

    /// <summary>Field number for the "isUnlock" field.</summary>
    public const int IsUnlockFieldNumber = 1;
    private bool isUnlock_;
    /// <summary>
    /// 是否解锁
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsUnlock {
      get { return isUnlock_; }
      set {
        isUnlock_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The "as" cast turns any other type into null, which the typed overload answers with false.
      return Equals(other as ItemDataLocalPB);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ItemDataLocalPB other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IsUnlock != other.IsUnlock) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and XORs in the field only when it is true, so a default instance
      // hashes to 1, which matches WriteTo leaving defaults out.
      if (IsUnlock != false) hash ^= IsUnlock.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (IsUnlock != false) {
        // Tag 8 is (field 1 << 3) | wire type 0, a varint.
        output.WriteRawTag(8);
        output.WriteBool(IsUnlock);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (IsUnlock != false) {
        // One tag byte plus one varint byte for a bool, so true costs 2 bytes and false costs 0.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ItemDataLocalPB other) {
      // A null source is ignored rather than treated as an error.
      if (other == null) {
        return;
      }
      // Because only true is copied, merging can set the flag but never clear it.
      if (other.IsUnlock != false) {
        IsUnlock = other.IsUnlock;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Skipping unknown tags lets data that carries extra fields still load, because the
            // unrecognised fields are simply dropped.
            input.SkipLastField();
            break;
          case 8: {
            // If the tag appears more than once, the last value read wins.
            IsUnlock = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 玩家信息
  /// </summary>
  public sealed class ProfileLocalPB : pb::IMessage<ProfileLocalPB> {
    /// <summary>
    /// Same shared-parser pattern as the other messages, bound to ProfileLocalPB.
    /// </summary>
    private static readonly pb::MessageParser<ProfileLocalPB> _parser = new pb::MessageParser<ProfileLocalPB>(() => new ProfileLocalPB());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileLocalPB() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileLocalPB(ProfileLocalPB other) : this() {
      // Copies all seven fields; the strings are shared between the two instances, but .NET
      // strings are immutable.
      id_ = other.id_;
      weaponId_ = other.weaponId_;
      characterId_ = other.characterId_;
      gold_ = other.gold_;
      adsCount_ = other.adsCount_;
      maxSceneId_ = other.maxSceneId_;
      endlessMaxKillNum_ = other.endlessMaxKillNum_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ProfileLocalPB> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 in LocalReflection's message list.
      get { return global::LocalProto.LocalReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ProfileLocalPB Clone() {
      return new ProfileLocalPB(this);
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private string id_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Id {
      get { return id_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so every string field stays non-null
        // and the Length checks in WriteTo, CalculateSize and GetHashCode cannot fail.
        id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "weaponId" field.</summary>
    public const int WeaponIdFieldNumber = 2;
    private string weaponId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string WeaponId {
      get { return weaponId_; }
      set {
        weaponId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "characterId" field.</summary>
    public const int CharacterIdFieldNumber = 3;
    private string characterId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CharacterId {
      get { return characterId_; }
      set {
        characterId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "gold" field.</summary>
    public const int GoldFieldNumber = 4;
    private int gold_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Gold {
      get { return gold_; }
      set {
        gold_ = value;
      }
    }

    /// <summary>Field number for the "adsCount" field.</summary>
    public const int AdsCountFieldNumber = 5;
    private int adsCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AdsCount {
      get { return adsCount_; }
      set {
        adsCount_ = value;
      }
    }

    /// <summary>Field number for the "maxSceneId" field.</summary>
    public const int MaxSceneIdFieldNumber = 6;
    private string maxSceneId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MaxSceneId {
      get { return maxSceneId_; }
      set {
        maxSceneId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "endlessMaxKillNum" field.</summary>
    public const int EndlessMaxKillNumFieldNumber = 7;
    private int endlessMaxKillNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EndlessMaxKillNum {
      get { return endlessMaxKillNum_; }
      set {
        endlessMaxKillNum_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ProfileLocalPB);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ProfileLocalPB other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String comparison here is by value (ordinal), not by reference.
      if (Id != other.Id) return false;
      if (WeaponId != other.WeaponId) return false;
      if (CharacterId != other.CharacterId) return false;
      if (Gold != other.Gold) return false;
      if (AdsCount != other.AdsCount) return false;
      if (MaxSceneId != other.MaxSceneId) return false;
      if (EndlessMaxKillNum != other.EndlessMaxKillNum) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Empty strings and zero numbers are skipped, so an all-default profile hashes to 1.
      if (Id.Length != 0) hash ^= Id.GetHashCode();
      if (WeaponId.Length != 0) hash ^= WeaponId.GetHashCode();
      if (CharacterId.Length != 0) hash ^= CharacterId.GetHashCode();
      if (Gold != 0) hash ^= Gold.GetHashCode();
      if (AdsCount != 0) hash ^= AdsCount.GetHashCode();
      if (MaxSceneId.Length != 0) hash ^= MaxSceneId.GetHashCode();
      if (EndlessMaxKillNum != 0) hash ^= EndlessMaxKillNum.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id.Length != 0) {
        // Each tag is (field number << 3) | wire type: 10, 18, 26 and 50 are fields 1, 2, 3 and 6
        // as length-delimited strings; 32, 40 and 56 are fields 4, 5 and 7 as varints.
        output.WriteRawTag(10);
        output.WriteString(Id);
      }
      if (WeaponId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(WeaponId);
      }
      if (CharacterId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(CharacterId);
      }
      if (Gold != 0) {
        output.WriteRawTag(32);
        // Int32 is written as a varint, so a Gold of 300 takes 2 bytes, while a negative value is
        // sign-extended to 10 bytes.
        output.WriteInt32(Gold);
      }
      if (AdsCount != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(AdsCount);
      }
      if (MaxSceneId.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(MaxSceneId);
      }
      if (EndlessMaxKillNum != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(EndlessMaxKillNum);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so an Id of "abc" costs
        // 1 + 3, or 5 bytes with the tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
      }
      if (WeaponId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WeaponId);
      }
      if (CharacterId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CharacterId);
      }
      if (Gold != 0) {
        // The leading 1 is the tag byte; Gold 300 gives 1 + 2 = 3, and Gold -1 gives 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gold);
      }
      if (AdsCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdsCount);
      }
      if (MaxSceneId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MaxSceneId);
      }
      if (EndlessMaxKillNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EndlessMaxKillNum);
      }
      // This must agree byte for byte with what WriteTo emits, because callers can size buffers
      // from it.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ProfileLocalPB other) {
      if (other == null) {
        return;
      }
      // Only non-empty strings and non-zero numbers are taken, so merging cannot reset Gold to 0
      // or blank an Id.
      if (other.Id.Length != 0) {
        Id = other.Id;
      }
      if (other.WeaponId.Length != 0) {
        WeaponId = other.WeaponId;
      }
      if (other.CharacterId.Length != 0) {
        CharacterId = other.CharacterId;
      }
      if (other.Gold != 0) {
        Gold = other.Gold;
      }
      if (other.AdsCount != 0) {
        AdsCount = other.AdsCount;
      }
      if (other.MaxSceneId.Length != 0) {
        MaxSceneId = other.MaxSceneId;
      }
      if (other.EndlessMaxKillNum != 0) {
        EndlessMaxKillNum = other.EndlessMaxKillNum;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Fields can arrive in any order, because each one is matched by its tag rather than by its
      // position.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Reads a length-prefixed UTF-8 string; the setter's null check never fires here.
            Id = input.ReadString();
            break;
          }
          case 18: {
            WeaponId = input.ReadString();
            break;
          }
          case 26: {
            CharacterId = input.ReadString();
            break;
          }
          case 32: {
            // Reads a varint and truncates it to 32 bits, mirroring WriteInt32.
            Gold = input.ReadInt32();
            break;
          }
          case 40: {
            AdsCount = input.ReadInt32();
            break;
          }
          case 50: {
            MaxSceneId = input.ReadString();
            break;
          }
          case 56: {
            EndlessMaxKillNum = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries a single integer field (IsAds), described at index 2 of LocalReflection's message
  /// list.
  /// </summary>
  public sealed class StageDataLocalPB : pb::IMessage<StageDataLocalPB> {
    private static readonly pb::MessageParser<StageDataLocalPB> _parser = new pb::MessageParser<StageDataLocalPB>(() => new StageDataLocalPB());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StageDataLocalPB() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StageDataLocalPB(StageDataLocalPB other) : this() {
      // Clone copies the one integer through this constructor.
      isAds_ = other.isAds_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<StageDataLocalPB> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 in LocalReflection's message list.
      get { return global::LocalProto.LocalReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public StageDataLocalPB Clone() {
      return new StageDataLocalPB(this);
    }

    /// <summary>Field number for the "isAds" field.</summary>
    public const int IsAdsFieldNumber = 1;
    /// <summary>
    /// This is an int rather than a bool, so any non-zero value counts as set and only 0 is left
    /// out of the output.
    /// </summary>
    private int isAds_;
    /// <summary>
    /// 该关卡是否是特殊关卡
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IsAds {
      get { return isAds_; }
      set {
        isAds_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as StageDataLocalPB);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(StageDataLocalPB other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IsAds != other.IsAds) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The default value 0 leaves the hash at 1.
      if (IsAds != 0) hash ^= IsAds.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (IsAds != 0) {
        // Tag 8 means field 1 with the varint wire type, the same tag value ItemDataLocalPB uses
        // for its bool.
        output.WriteRawTag(8);
        output.WriteInt32(IsAds);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (IsAds != 0) {
        // An IsAds of 1 gives 1 + 1 = 2 bytes, and a negative value gives 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IsAds);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(StageDataLocalPB other) {
      if (other == null) {
        return;
      }
      // A zero source value never replaces a non-zero IsAds.
      if (other.IsAds != 0) {
        IsAds = other.IsAds;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Repeated tags overwrite, so the last occurrence in the stream decides.
            IsAds = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code

/*
 * Builds, once, the protobuf file descriptor that describes the three local save messages used by
 * ItemData, Profile and StageData. The static constructor decodes the embedded descriptor bytes
 * and binds each message class to its parser and its field property names. Descriptor hands out
 * the result.
 */
using System;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf.Reflection;

namespace LocalProto
{
  /// <summary>Holder for reflection information generated from local.proto</summary>
  public static class LocalReflection {

    #region Descriptor
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before Descriptor is first read, so callers never see an unset descriptor.
    /// </summary>
    static LocalReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cgtsb2NhbC5wcm90bxIKTG9jYWxQcm90byIjCg9JdGVtRGF0YUxvY2FsUEIS",
            "EAoISXNVbmxvY2sYASABKAgikgEKDlByb2ZpbGVMb2NhbFBCEgoKAklkGAEg",
            "ASgJEhAKCFdlYXBvbklkGAIgASgJEhMKC0NoYXJhY3RlcklkGAMgASgJEgwK",
            "BEdvbGQYBCABKAUSEAoIQWRzQ291bnQYBSABKAUSEgoKTWF4U2NlbmVJZBgG",
            "IAEoCRIZChFFbmRsZXNzTWF4S2lsbE51bRgHIAEoBSIhChBTdGFnZURhdGFM",
            "b2NhbFBCEg0KBUlzQWRzGAEgASgFYgZwcm90bzM="));
      // The empty array means the descriptor depends on no other proto files. The three entries
      // tie ItemDataLocalPB, ProfileLocalPB and StageDataLocalPB to their parsers and property
      // names.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::LocalProto.ItemDataLocalPB), global::LocalProto.ItemDataLocalPB.Parser, new[]{ "IsUnlock" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LocalProto.ProfileLocalPB), global::LocalProto.ProfileLocalPB.Parser, new[]{ "Id", "WeaponId", "CharacterId", "Gold", "AdsCount", "MaxSceneId", "EndlessMaxKillNum" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::LocalProto.StageDataLocalPB), global::LocalProto.StageDataLocalPB.Parser, new[]{ "IsAds" }, null, null, null)
          }));
    }
    #endregion

  }
}

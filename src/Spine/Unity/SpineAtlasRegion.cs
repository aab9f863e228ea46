using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Attribute marking a string field as an atlas region name. atlasAssetField names the source
    /// of the atlas.
    /// </summary>
    public class SpineAtlasRegion : PropertyAttribute
    {
        /// <summary>
        /// Name of a field or method that returns a SpineAtlasAsset or an AtlasAssetBase to load the atlas images from.</summary>
        public string atlasAssetField;
        public SpineAtlasRegion(string atlasAssetField = "") { this.atlasAssetField = atlasAssetField; }
    }
}

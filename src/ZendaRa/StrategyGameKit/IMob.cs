using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Something that moves on its own: its transform, speed and facing.
    /// </summary>
    public interface IMob
    {
        Transform Transform { get; }
        Vector2 Velocity { get; set; }
        int FacingDirection { get; }
        void Translate(float x, float y, bool applyYTransformsInWorldSpace);
    }
}

using UnityEngine;
using System;
namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// NoAllocationRaycast extends the BasicRaycast class by doing an NONALLOC raycast that avoids the garbage collection
	/// issues with Unity. Make sure the LayerMask is not too broad or you can get all kinds of unwanted colliders
	/// being tested. The BasicRaycast class and Raycasting in general may have a significant impact on performance as these tend to 
	/// happen on Update.
	/// </summary>
	/// <seealso cref="BasicRaycast"/>
	public class NoAllocationRaycast : BasicRaycast, IRaycastColliderWithIMob
	{
		/// <summary>
		/// Maximum hits expected from the Raycast below. Make sure the LayerMask
		/// is not two inclusive or hits beyond the number of MAX_HITS will be dropped.
		/// </summary>
        public const int MAX_HITS = 1;
		

		public Character mainCharcter;
		
        /// <summary>
        /// An empty RaycastHit2D to insert into the array of hits when needed
        /// </summary>
        public static RaycastHit2D EmptyRaycastHit = new RaycastHit2D();
		
		public override float Length
		{
			get { return 0.33f; }
			set { length = value; }
		}

		/// <summary>
		/// The RaycastHit2D results from NONALLOC raycast.
		/// </summary>
		protected RaycastHit2D[] hits;

		/// <summary>
		/// Gets and sets the layer mask of which layers to look for with the raycaster. This also
		/// reallocates the hits array to the currently set MAX_HITS.
		/// </summary>
		/// <value>The layer mask being set.</value>
		public override int LayerMask
		{
			get { return layerMask; }
			set
			{
				layerMask = value;
				// Assigning the mask is what creates the hits buffer, so LayerMask must be set
				// before any of the GetRaycastHits calls run.
				hits = new RaycastHit2D[MAX_HITS];

			}
		}
		
		protected IMob character;
		
		/// <summary>
		/// Get or sets the Mob controller using this Raycast
		/// </summary>
		/// <value>Character component</value>
		public IMob Mob { get {return character;} set{character=value;} }
		
		/// <summary>
		/// calls the NONALLOC version of Physics2D.Raycast and checks the results.
		/// </summary>
		/// <returns>Array of RaycastHit2D.</returns>
		public override RaycastHit2D[] GetRaycastHits()
		{
			// While disabled, every slot is reset and the same buffer is returned, so callers see
			// no hits.
			if (Disabled)
			{
				for (int i = 0; i < hits.Length; i++)
				{
					hits[i] = new RaycastHit2D();
				}

				return hits;
			}
			int results = 0;
			Vector3 POS = WorldPosition;
			Vector3 RawDIR = Transform.rotation * GetDirection();

			// The cast reaches Length plus LookAhead; with Length at 0.33 and a LookAhead of 0.1
			// it covers 0.43 units.
			float L = Length + this.LookAhead;

			// Writes at most MAX_HITS results into the reused buffer, so no new array is created
			// per call.
			results = Physics2D.RaycastNonAlloc(POS, RawDIR, hits, L, layerMask);

			// Clears the slots this cast did not fill, so hits from an earlier call are not
			// reported again.
			for (int i = results; i < MAX_HITS; i++)
			{
				hits[i] = EmptyRaycastHit;
			}
			return hits;
		}
		
		public override RaycastHit2D GetRaycastHit()
		{
			if (Disabled)
			{
				return new RaycastHit2D();
			}
			// This cast starts at the character's feet, not at WorldPosition, and returns only the
			// first hit.
			Vector3 POS = mainCharcter.feetPos.position;
			return Physics2D.Raycast(POS, Transform.rotation * GetDirection(),  
				Length + this.LookAhead, LayerMask);
		}
		
		public RaycastHit2D[] GetRaycastHitsByFoot()
		{
			if (Disabled)
			{
				for (int i = 0; i < hits.Length; i++)
				{
					hits[i] = new RaycastHit2D();
				}

				return hits;
			}
			int results = 0;
			Vector3 POS = WorldPosition;
			// Direction follows the rotation of the character's root rather than this transform,
			// so Mob must be a Character.
			Vector3 RawDIR = ((Character)character).rootPos.rotation * GetDirection();

			float L = Length + this.LookAhead;

			results = Physics2D.RaycastNonAlloc(POS, RawDIR, hits, L, layerMask);

			for (int i = results; i < MAX_HITS; i++)
			{
				hits[i] = EmptyRaycastHit;
			}
			return hits;
		}
	}
}

/*
 * Shows a creature's animation prefab inside a portrait slot, together with an arrow prefab that
 * marks the creature's attack directions. OnSetPortrait hides or shows both objects for null or
 * non-null data. It reloads the prefab only when the table index differs from the last one
 * recorded. A new prefab gets its sorting layer, its arrow placement and the slot's camera layer
 * in that order. DestroyRenderCreature clears both objects and the recorded index, so the next set
 * loads again.
 */
using UnityEngine;
using creatures;

namespace Creatures
{
	/// <summary>
	///  캐릭터 애니메이션 프리팹과 공격 방향 화살표를 표시하는 Slot을 구현합니다.
	///  또한 캐릭터 초상화를 교체할 수 있도록 합니다. 
	/// </summary>
	public sealed class AnimationPortrait : PortraitBase
	{
		public enum ChildParts
		{
			/// <summary>
			/// Used as an index into _parts in InitSlot to find the transform that new creature
			/// prefabs are parented under.
			/// </summary>
			Parent	    = 2,
		}

		GameObject  	_creatureAniObject;
		Transform		_creatureAniTransform;
		GameObject  	_arrowObject;
		Transform		_arrowTransform;
		Vector3			_arrowTransformScale = Vector3.zero;
		ChildSortingLayer _sortingModule;

		/// <summary>
		/// Holds -1 while no creature is loaded, so the first OnSetPortrait loads a prefab unless
		/// the table index is itself -1.
		/// </summary>
		int				_prevCreatureTableNo = -1;
		bool			_isDrawingArrow = true;

		SpriteRenderer			_creatureShadowRenderer;

		Transform		_parentObject;

		CreatureParticleController _creatureParticleController;

		public AnimationPortrait()
		{
		}

		public AnimationPortrait(CreatureData data)
		{
			SetPortrait(data);
		}

		public static IconPortrait current
		{
			get {
				return (IconPortrait)_current;
			}
		}

		public override void InitSlot ()
		{
			// Makes InitSlot run its setup only once per instance.
			if( _isInitialize == true )
			{
				return;
			}

			base.InitSlot ();

			// Cached after base.InitSlot and before ResetSlot.
			_parentObject = _parts[(int)ChildParts.Parent].transform;

			ResetSlot ();
		}

		protected override void OnResetSlot()
		{
			_slotSprite.gameObject.SetActive(false);
			_selectedEffect.gameObject.SetActive(false);
		}

		protected override PortraitBase OnSetPortrait(CreatureData data)
		{
			// Null data only hides the objects and keeps _prevCreatureTableNo, so setting the same
			// creature again just re-shows them.
			if (data == null) {
				if( null != _creatureAniObject ) {
					_creatureAniObject.gameObject.SetActive( false );
				}
				if( null != _arrowObject ) {
					_arrowObject.gameObject.SetActive( false );
				}
				return this;
			}

			if( null != _creatureAniObject ) {
				_creatureAniObject.gameObject.SetActive( true );
			}
			if( null != _arrowObject ) {
				_arrowObject.gameObject.SetActive( true );
			}

			// Returns after re-activating the objects, so an unchanged table index keeps the
			// loaded prefab.
			if (_prevCreatureTableNo == data.tableIndex){
				return this;
			}
			// Recorded before loading, so a repeated call with this index returns early even if
			// the load below gave null.
			_prevCreatureTableNo = data.tableIndex;
			if( null != _creatureAniObject ) {
					RemoveCreature ();
			}

			string prefabName = TableCreature.GetResource (data.tableIndex);
			_creatureAniObject = ResourceLoader.CreatePrefab(Util.Path.GetCreatureFolder(prefabName), prefabName + ".prefab", _parentObject);
			if (_creatureAniObject == null)
				return this;
			
			_creatureAniTransform = _creatureAniObject.transform;

			_creatureParticleController = _creatureAniObject.AddComponent<CreatureParticleController>();

			// The arrow and the sorting module both hang off this child, so a prefab lacking it
			// cannot be set up here.
			Transform jumpPositionTransform = _creatureAniObject.transform.FindChild("creature_jump_position");
			_sortingModule = jumpPositionTransform.GetChild(0).GetComponent<ChildSortingLayer>();
			_sortingModule.UpdateSortingLayer("Creature");

			// The arrow is created only while the field is null, then moved under the current
			// creature's jump position.
			if( null == _arrowObject ) {
				_arrowObject = ResourceLoader.CreatePrefab("EffectUI/", "object_arrow.prefab");
				_arrowTransform = _arrowObject.transform;
				_arrowTransformScale = _arrowTransform.localScale;
			}
						
			_arrowObject.transform.parent = jumpPositionTransform;
			_arrowObject.transform.localPosition = Vector3.zero;
			_arrowObject.transform.localScale = Vector3.one;

			int attackDirectionNo = TableCreature.GetAttackDirection(creatureTableIndex);
			UpdateAttackDirection(attackDirectionNo, false, _creatureAniObject);

			// Pushes the parent's layer onto every object under this slot, including the prefab
			// just loaded.
			UpdateCreatureCameraLayer( transform.parent.gameObject.layer );
			
			return this;
		}

		public void SetCreaturePrefabScale( Vector3 scale ) {
			Vector3 orgScale = Vector3.zero;

			if( _creatureAniTransform != null )
			{
				_creatureAniTransform.localScale = scale;
			}

			if( _creatureParticleController != null )
			{	
				_creatureParticleController.SetParticleScaleByCreatureScaleTo( scale );
			}
		}

		public void ActivateArrow(bool isActive)
		{
			if(null != _arrowObject) {
				_arrowObject.SetActive(isActive);
			}
		}

		protected override void OnChangeState(PortraitState newState)
		{
		}

	
		public void UpdateCreatureCameraLayer( int layerNo ) {
			Util.Layer.ChangeLayersRecursively( base.transform, layerNo );
		}

		/// <summary>
		/// Leaves _prevCreatureTableNo as it is, unlike DestroyRenderCreature.
		/// </summary>
		public void RemoveCreature() {
			Destroy(_creatureAniObject);
			_creatureAniObject = null;
		}

		public void DestroyRenderCreature() {
			// Unity's bool conversion is false for both null and destroyed objects, and the arrow
			// is destroyed only in the true case.
			if( (bool)_creatureAniObject )
			{
				GameObject.Destroy( _creatureAniObject );
				GameObject.Destroy( _arrowObject.gameObject );
			}
			_creatureAniObject = null;
			_arrowObject = null;
			// Resetting to -1 makes the next OnSetPortrait load a prefab even for the same
			// creature.
			_prevCreatureTableNo = -1;
		}

		public void UpdateCreatureSortingLayer( string layerName ) {
			if( _sortingModule != null )
			{
				_sortingModule.UpdateSortingLayer( layerName );
			}

			if( _creatureShadowRenderer != null )
			{
				_creatureShadowRenderer.sortingLayerName = layerName;
			}
		}

		void ActiveRenderCraeture() {
			_creatureAniObject.SetActive(true);
		}
		
		/// <summary>
		/// Walks every direction from TopLeft up to Count, reads how many arrows the table gives
		/// that direction, and applies it.
		/// </summary>
		void UpdateAttackDirection( int attackDirTableIndex, bool isFlip, GameObject myObject ){

			for( AttackDir dirCounter = AttackDir.TopLeft; dirCounter < AttackDir.Count; dirCounter ++ ) {

				if (isFlip == true) {
					dirCounter = TableDirection.GetFlipDirection (dirCounter);
				}

				int count = TableDirection.GetAttackDirectionCount( dirCounter,attackDirTableIndex );
				SetAttackDirectionCount (dirCounter , count, myObject);
			}

		}
		
		/// <summary>
		/// Finds the arrow child named after the direction. For count 2 with four arrows, arrows 0
		/// and 1 show and 2 and 3 hide. Count 0 hides all of them. Every arrow gets the same color
		/// either way.
		/// </summary>
		void SetAttackDirectionCount( AttackDir attackDir, int count, GameObject myObj ){
			Transform objectArrowTransform = _arrowObject.transform;
			Transform arrowDirTransformCompo = objectArrowTransform.FindChild (attackDir.ToString ()).GetComponent<Transform>();

			for (int j = 0; j < arrowDirTransformCompo.childCount; j++) {
				if (j < count) {
					arrowDirTransformCompo.GetChild(j).gameObject.SetActive(true);
				}
				else {
					arrowDirTransformCompo.GetChild(j).gameObject.SetActive(false);
				}

				Color32 arrowColor = new Color32(255,211,15,255);
				arrowDirTransformCompo.GetChild(j).GetComponent<SpriteRenderer>().color = arrowColor;
			}
		}
	}
}

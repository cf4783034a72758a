/*
 * Turns a table object id into a dungeon object placed on a tile, and runs that object's skill
 * during play. CreateTileObject stores the tile and object ids and instantiates the prefab from
 * TableObject's folder and name. It then sets a sorting layer on each child and reads the object
 * type, and it plays the appear direction for every type except ActiveAndDestroy. If the table
 * gives a skill number other than -1 it builds an ObjectSkill, and it then adds itself to
 * GameHandler.data.dungeonObjectList. The step and turn updates pass work to that ObjectSkill and
 * return its damage, and the query methods read the stored type or the skill's type.
 */
using UnityEngine;

namespace Creatures {
/**
 * 타일 오브젝트
 */
public class TileObject : MonoBehaviour {
	/// <summary>
	/// Prefab instance made in CreateTileObject; it stays null if the prefab could not be created.
	/// </summary>
	private GameObject _dungeonObject;
	private ObjectType _objectType;
	private ObjectSkill _objectSkill;
	

	//타일 오브젝트, 데이터
	private TileObjectData _tileObjectData = new TileObjectData();

	// 타일오브젝트 프로퍼티
	public int tileId { get { return _tileObjectData._tileId; } }
	public int objectId { get { return _tileObjectData._objectId; } }
	
	public GameObject dungeonObject { get { return _dungeonObject; } }
	public ObjectType objectType { get { return _objectType; } }
	public ObjectSkill objectskill { get { return _objectSkill; } }


	/// <summary>
	/// Drops the references to the prefab instance and the skill so they are no longer held by this
	/// component.
	/// </summary>
	private void OnDestroy() {
		_dungeonObject = null;
		_objectSkill = null;
	}

	/// <summary>
	/// Must run before the update or query methods, since they read the type and skill set here.
	/// </summary>
	public void CreateTileObject(int tileId, int objectTableId, Vector3 position, Transform parentRoot) {
		//데이터를 입력한다
		this._tileObjectData._tileId = tileId;
		this._tileObjectData._objectId = objectTableId;

		//리소스를 가져오고 패런트 트랜스폼 설정
		_dungeonObject = ResourceLoader.CreatePrefab(TableObject.GetObjectFolder(objectTableId), TableObject.GetObjectPrefabName(objectTableId)+".prefab", position);
		
		// When the prefab fails to load, the name and folder are logged, and the method still goes
		// on to set the type and skill and to register this object.
		if(_dungeonObject == null) {
			Debug.LogError("Dungeon object name = " + TableObject.GetObjectPrefabName(objectTableId));
			Debug.LogError("Dungeon object folder = " + TableObject.GetObjectFolder(objectTableId));
		} else {
			//Alpha Setting
			CreatureAlphaControl alphaControl = _dungeonObject.AddComponent<CreatureAlphaControl>();

			_dungeonObject.transform.parent = parentRoot;

			// Children whose name contains "fg_" get an effect layer picked by the tile's row, and
			// every other child goes to "MapObject".
			for(int i = 0; i < _dungeonObject.transform.childCount; i++)
			{
				string layerTag = string.Empty;
				Transform spriteObject = _dungeonObject.transform.GetChild(i);
				if(spriteObject.name.Contains("fg_"))
				{
					layerTag = GetEffectSortingLayerByTileId(_tileObjectData._tileId);
				}
				else
				{
					layerTag = "MapObject";
				}
				
				Util.Layer.SetSortingLayer(spriteObject.gameObject, layerTag);
			}
		}

		// This stored type decides the appear direction below, and also IsMoveableObject and
		// IsEmptyObject.
		_objectType = TableObject.GetType(objectTableId);

		//등장 연출
		if( _objectType != ObjectType.ActiveAndDestroy ) {
			// Skipped for ActiveAndDestroy objects.
			GameHandler.direction.ProduceAppearDungeonObject(_dungeonObject);
		}

		// A skill number of -1 means no skill, so _objectSkill stays null and both update methods
		// return 0.
		int objectSkillId = TableObject.GetObjectSkillNo( objectTableId );

		if(objectSkillId != -1) {
			//ObjectSkill Class생성
			_objectSkill = new ObjectSkill( objectTableId, _tileObjectData._tileId );
			
		}

		// Registration in the shared list; UpdateObjectSkillByStep removes the object from it
		// again when it is used up.
		GameHandler.data.dungeonObjectList.Add( this );
	}

	//오브젝트 카운팅 skillUpdate
	public float UpdateObjectSkillByStep(int creatureTileIndex, bool isChainSkill) {
		// An object without a skill deals no damage and is never removed here.
		if( _objectSkill == null) {
			return 0f;
		}

		float objectDamage = 0f;
        objectDamage = _objectSkill.UpdateSkillByStep(creatureTileIndex, isChainSkill);
			//데미지가 적용될 경우에만 해당 아이템 삭제
			if( objectDamage > 0f ) {
                // The object is removed only when damage is above 0. In the chain case it is
                // always removed. Otherwise it is removed only if its skill has no chain effect,
                // so an object with a chain skill stays for a later chain call.
                if (isChainSkill) {//연계의 경우 연쇄사라지는거 사용

                    Destroy(_dungeonObject);
                    GameHandler.data.dungeonObjectList.Remove(this);
                    ResetObjectInfo();
                } else if( !GameHandler.skillFunc.IsHaveChainSkill(_objectSkill.skillId)) { //연쇄효과 있는 스킬인지 체크, 연쇄효과가 없다면 오브젝트를 제거한다
                    Destroy(_dungeonObject);
                    GameHandler.data.dungeonObjectList.Remove(this);
                    ResetObjectInfo();
                }
			}

		return objectDamage;
	}

	//오브젝트 카운팅 skillUpdate
	public float UpdateObjectSkillByTurn(System.Collections.Generic.List<CreatureActivatior> targetActivationList, bool isChainSkill) {
		// Unlike the step update, this returns the skill's damage and never removes the object.
		if( _objectSkill == null) {
			return 0f;
		}

		float objectDamage = 0f;
        objectDamage = _objectSkill.UpdateSkillByTurn(targetActivationList, isChainSkill);

		return objectDamage;
	}

	//오브젝트 정보 리셋
	public void ResetObjectInfo() {
		// Ids of -1 and type None mark the object as cleared. This is called right after the step
		// update removes the object from the list.
		_tileObjectData._tileId = -1;
		_tileObjectData._objectId = -1;
		Destroy( _dungeonObject);
		_objectType = ObjectType.None;
		_objectSkill = null;
	}

	//움직일 수 있는 오브젝트?
	public bool IsMoveableObject() {
		// Only Block objects are immovable, so even None or Min count as movable.
		if(_objectType == ObjectType.Block) {
			return false;
		}

		return true;
	}

	//비어있는 오브젝트 여부
	public bool IsEmptyObject()
	{
		// The Min type is what marks an empty object.
		if(_objectType == ObjectType.Min)
		{
			return true;
		}

		return false;
	}

	//소모품 여부
	public bool IsComsumableObject() {
		if( _objectSkill == null) {
			return false;
		}

		// Checks the skill's own objectType, not the stored _objectType.
		if( _objectSkill.objectType == ObjectType.ActiveAndDestroy ) {
			return true;
		}

		return false;
	}

	//회복구인지를 체크한다
	public bool IsHealObject() {
		if( _objectSkill == null) {
			return false;
		}

		// A heal object must be consumable, have a heal skill, and not be a Block.
		if( _objectSkill.objectType == ObjectType.ActiveAndDestroy 
			&& _objectSkill.IsHealSkill() && IsMoveableObject() ) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Works out the row as tileId / tileXCount. For example, with tileXCount 5, tile 7 is row 1
	/// and gets "_EffectLine03". Rows 0 to 3 map to "_EffectLine04" down to "_EffectLine01". Any
	/// other row returns an empty string.
	/// </summary>
	private string GetEffectSortingLayerByTileId(int tileId)
	{
		string layerName = string.Empty;

		int roomFloorOrder = -1;
		if(tileId == 0)
		{
			roomFloorOrder = 0;
		}
		else
		{
			roomFloorOrder = tileId/GameHandler.data.tileXCount;
		}

		switch(roomFloorOrder)
		{
			case 0: layerName = "_EffectLine04"; break;
			case 1: layerName = "_EffectLine03"; break;
			case 2: layerName = "_EffectLine02"; break;
			case 3: layerName = "_EffectLine01"; break;
		}

		return layerName;
	}
}
}

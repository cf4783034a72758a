/*
 * Answers grid questions for a turn-based tile board: whether a tile id is on the board, where a
 * creature may move, which neighboring tiles or enemies it can attack, and in which direction a
 * target lies. Tiles are numbered row by row, so on a board tileXCount wide a tile's row is id /
 * tileXCount and its column is id % tileXCount. Every method reads the shared board through
 * GameHandler.data. Big boss creatures fill a 2x2 block with ids anchor, anchor + 1, anchor +
 * tileXCount and anchor + tileXCount + 1, and several methods run a separate per-cell loop for
 * them. Neighbor lookups go through FindTileByAttackDir or FindCreatureByAttackDir, and
 * SyncCreatureTilePosition rewrites tile attributes and links from creature positions, which the
 * move and attack checks then read.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
	/// <summary>
	/// Holds no fields, so every result depends only on the arguments and on GameHandler.data at
	/// call time. Callers pass in their own lists; most methods append to them without clearing,
	/// while GetAttackableTileList and GetAttackableTargetList clear first.
	/// </summary>
	public static class TileHandler
	{
		#region [Public] Tile
		/// <summary>
		/// 좌표가 게임 영역을 벗어나지 않는지 확인
		/// </summary>
		/// <returns><c>true</c>, if tile in max tile was verifyed, <c>false</c> otherwise.</returns>
		/// <param name="targetTileId">Target tile identifier.</param>
		public static bool VerifyTileInMaxTile(int targetTileId)
		{
			// Valid ids run from 0 to GetTileCount() - 1. With 20 tiles, 19 passes while 20 and -1
			// fail. Only the range is checked, not whether the tile is free.
			if(0 > targetTileId)
			{
				return false;
			}
			
			if(targetTileId > GameHandler.data.GetTileCount() - 1)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// 스킬 타겟팅이 유효한지 확인
		/// </summary>
		/// <returns><c>true</c> if this instance is verify skill target tile identifier the specified attackDir curTileId targetTileId; otherwise, <c>false</c>.</returns>
		/// <param name="attackDir">Attack dir.</param>
		/// <param name="curTileId">Current tile identifier.</param>
		/// <param name="targetTileId">Target tile identifier.</param>
		public static bool VerifySkillTargetTileId(AttackDir attackDir, int curTileId, int targetTileId)
		{
			// Starts true so that directions with no case below, such as Top and Bottom, pass once
			// the range check succeeds.
			bool isVerify = true;
			
			// The range check comes first so the row and column math below never runs on an id
			// outside the board.
			if(false == VerifyTileInMaxTile(targetTileId))
			{
				return false;
			}
			
			//거리 비교
			int xCount = GameHandler.data.tileXCount;
			//현재 위치
			int curCntY = curTileId / xCount;
			// Row and column come from integer division and remainder: with xCount 5, tile 12 is
			// row 2, column 2.
			int curCntX = curTileId % xCount;
			//목표 위치
			int targetCntY = 0;
			int targetCntX = 0;
			
			
			switch(attackDir)
			{
			// Horizontal steps must stay in the same row, which rejects ids that wrapped past a
			// row edge. With xCount 5, tile 10 minus one is 9, which is row 1 against row 2, so it
			// fails.
			case AttackDir.Left:
			case AttackDir.Right:
				targetCntY = targetTileId / xCount;
				if(curCntY != targetCntY)
				{
					isVerify = false;
				}
				break;
			// Diagonals need the target strictly above or below and strictly left or right. With
			// xCount 5 and current tile 12 (row 2, column 2), TopLeft target 6 is row 1, column 1
			// and passes, while 11 is on the same row and fails the row test. Only direction is
			// tested, not distance.
			case AttackDir.TopLeft:
				targetCntY = targetTileId / xCount;
				if(curCntY <= targetCntY)
				{
					isVerify = false;
				}
				targetCntX = targetTileId % xCount;
				if(curCntX <= targetCntX)
				{
					isVerify = false;
				}
				break;
			case AttackDir.TopRight:
				targetCntY = targetTileId / xCount;
				if(curCntY <= targetCntY)
				{
					isVerify = false;
				}
				targetCntX = targetTileId % xCount;
				if(curCntX >= targetCntX)
				{
					isVerify = false;
				}
				break;
			case AttackDir.BottomLeft:
				targetCntY = targetTileId / xCount;
				if(curCntY >= targetCntY)
				{
					isVerify = false;
				}
				targetCntX = targetTileId % xCount;
				if(curCntX <= targetCntX)
				{
					isVerify = false;
				}
				break;
			case AttackDir.BottomRight:
				targetCntY = targetTileId / xCount;
				if(curCntY >= targetCntY)
				{
					isVerify = false;
				}
				targetCntX = targetTileId % xCount;
				if(curCntX >= targetCntX)
				{
					isVerify = false;
				}
				break;
			}
			
			return isVerify;
		}
		
		/// <summary>
		/// 타일상에 이동가능하고 지오브젝트가 없는지 확인
		/// </summary>
		/// <returns><c>true</c> if this instance is moveable tile the specified tileId; otherwise, <c>false</c>.</returns>
		/// <param name="tileId">Tile identifier.</param>
		public static bool IsMoveableTile(int tileId)
		{
			// A tile counts as moveable only when its attribute is Empty and its tile object also
			// reports moveable; both must hold.
			bool isMoveable = false;
			bool isMoveableObject = false;
			
			// The tile is dereferenced without a null check, so the id must exist in the board
			// data. IsSurroundEmptyTile calls this only after VerifyTileInMaxTile has passed.
			Tile tile = GameHandler.data.GetTileInfo(tileId);
			
			//이동가능한 타일인지 체크
			switch(tile._attribute)
			{
			case TileAttr.Empty:
				isMoveable = true;
				break;
			default:
				isMoveable = false;
				break;
			}
			
			//이동가능한 오브젝트가 놓여있는지 체크
			isMoveableObject = tile._tileObjectInfo.IsMoveableObject();
			
			return isMoveable && isMoveableObject;
		}
		
		/// <summary>
		/// 타일상에 이동가능하고 지오브젝트가 없는지 확인(특수한 경우 ej: 빅보스, 이동패널티)
		/// </summary>
		/// <returns><c>true</c> if this instance is moveable tile the specified moveCreature tileId; otherwise, <c>false</c>.</returns>
		/// <param name="moveCreature">Move creature.</param>
		/// <param name="tileId">Tile identifier.</param>
		public static bool IsMoveableTile(CreatureActivatior moveCreature, int tileId)
		{
			// Unlike the int-only overload, a null tile from the lookup returns false instead of
			// being dereferenced.
			Tile tile = GameHandler.data.GetTileInfo(tileId);
			
			if(null == tile)
			{
				return false;
			}
			
			return IsMoveableTile(moveCreature, tile);
		}
		
		/// <summary>
		/// 타일상에 이동가능하고 지오브젝트가 없는지 확인(특수한 경우 ej: 빅보스, 이동패널티)
		/// </summary>
		/// <returns><c>true</c> if this instance is moveable tile the specified moveCreature tile; otherwise, <c>false</c>.</returns>
		/// <param name="moveCreature">Move creature.</param>
		/// <param name="tile">Tile.</param>
		public static bool IsMoveableTile(CreatureActivatior moveCreature, Tile tile)
		{
			// With no creature the plain Empty rule applies. A big boss is judged by its whole 2x2
			// footprint with this tile as anchor, and any other creature uses the Empty rule.
			bool isMoveable = false;
			bool isMoveableObject = false;
			
			if(null == moveCreature)
			{
				//크리쳐가 지정되지 않았으면 일반 이동가능 체크
				//이동가능한 타일인지 체크
				switch(tile._attribute)
				{
				case TileAttr.Empty:
					isMoveable = true;
					break;
				default:
					isMoveable = false;
					break;
				}	
			}
			else
			{
				// For a big boss the attribute test is replaced by IsMoveableTileForBigBoss, which
				// only rejects KnockBackTarget cells, so a tile marked Creature or BigBoss can
				// still pass here.
				if(true == moveCreature.IsBigBoss())
				{
					//빅보스인경우 특수체크
					isMoveable = IsMoveableTileForBigBoss(tile._tileId);
				}
				else
				{
					//이동가능한 타일인지 체크
					switch(tile._attribute)
					{
					case TileAttr.Empty:
						isMoveable = true;
						break;
					default:
						isMoveable = false;
						break;
					}	
				}
			}
						
			//현재위치는 무조건 제외
			if(null != moveCreature && moveCreature.GetCreatureGameData().tileIndexArray[0] == tile._tileId)
			{
				// A creature's own anchor tile, tileIndexArray[0], is never a destination,
				// whatever the attribute checks decided.
				isMoveable = false;
			}
			
			//이동가능한 오브젝트가 놓여있는지 체크
			isMoveableObject = tile._tileObjectInfo.IsMoveableObject();
			
			// The object check looks only at the passed tile; for a big boss the other three cells
			// get their object check inside IsMoveableTileForBigBoss.
			return isMoveable && isMoveableObject;
		}
		
	
		/// <summary>
		/// 타겟 타일이 이동가능 리스트에 포함되어 있는지 체크
		/// </summary>
		/// <returns><c>true</c> if this instance is moveable tile the specified targetTileId moveableTiles; otherwise, <c>false</c>.</returns>
		/// <param name="targetTileId">Target tile identifier.</param>
		/// <param name="moveableTiles">Moveable tiles.</param>
		public static bool IsMoveableTile(int targetTileId, List<int> moveableTiles)
		{
			// Linear search over the list. A null list throws, because Exists is called on it.
			if(moveableTiles.Exists(x => x == targetTileId))
			{
				return true;
			}
			
			return false;
		}
			
		/// <summary>
		/// 속성패널티가 있는 크리쳐를 위한 이동가능 타일 구하기
		/// </summary>
		/// <param name="creature">Creature.</param>
		/// <param name="moveableTiles">Moveable tiles.</param>
		public static void GetMoveableTileListForOpponetElementalCreature(CreatureActivatior creature, List<int> moveableTiles)
		{
			// Creatures under the elemental or move penalty may only move to the eight tiles
			// around their anchor. Results are appended to the caller's list without clearing it.
			int curTile = creature.GetCreatureGameData().tileIndexArray[0];
			int tmpTile = -1;
			
			for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
			{
				// Neighbor ids are plain offsets. With xCount 5 and anchor 12, Top is 7, TopRight
				// 8, Left 11, BottomLeft 16 and Bottom 17. These offsets alone can wrap across a
				// row edge or leave the board.
				switch(dir)
				{				
				case AttackDir.Bottom:
					tmpTile = curTile + GameHandler.data.tileXCount;
					break;
				case AttackDir.BottomLeft:
					tmpTile = curTile + GameHandler.data.tileXCount - 1;
					break;
				case AttackDir.BottomRight:
					tmpTile = curTile + GameHandler.data.tileXCount + 1;
					break;
				case AttackDir.Left:
					tmpTile = curTile - 1;
					break;
				case AttackDir.Right:
					tmpTile = curTile + 1;
					break;
				case AttackDir.Top:
					tmpTile = curTile - GameHandler.data.tileXCount;
					break;
				case AttackDir.TopLeft:
					tmpTile = curTile - GameHandler.data.tileXCount - 1;
					break;
				case AttackDir.TopRight:
					tmpTile = curTile - GameHandler.data.tileXCount + 1;
					break;
				}
				
				//이동가능 타일 리스트에 추가
				if(true == IsMoveableTile(creature, tmpTile) && true == VerifySkillTargetTileId(dir, curTile, tmpTile))
				{
					// IsMoveableTile runs before VerifySkillTargetTileId, so the tile lookup sees
					// the raw id first. The second call then rejects ids off the board and any
					// horizontal or diagonal neighbor that wrapped into another row. Top and
					// Bottom rely only on its range check.
					moveableTiles.Add(tmpTile);
				}
			}
		}
		
		/// <summary>
		/// 빅보스 이동가능 타일 체크
		/// </summary>
		/// <returns><c>true</c>, if moveable tile for big boss was ised, <c>false</c> otherwise.</returns>
		/// <param name="targetTileId">Target tile identifier.</param>
		private static bool IsMoveableTileForBigBoss(int targetTileId)
		{
			//ID가 최대 타일크기 보다 크거나 작을수는 없음
			if(0 > targetTileId || targetTileId > GameHandler.data.GetTileCount() - 1)
			{
				// The anchor is the top-left cell, so cells +1, +tileXCount and +tileXCount+1 are
				// read as well.
				return false;
			}
			// Rejects an anchor whose row index equals tileXCount - 1, and next one in the last
			// column, because the footprint reaches one column right and one row down. With xCount
			// 5, anchor 9 is column 4 and is rejected, since 10 would already be in the next row.
			if((targetTileId / GameHandler.data.tileXCount) == (GameHandler.data.tileXCount - 1))
			{
				return false;
			}
			if((targetTileId % GameHandler.data.tileXCount) == (GameHandler.data.tileXCount - 1))
			{
				return false;
			}
			
			bool isMoveable = false;
			
			Tile tile = GameHandler.data.GetTileInfo(targetTileId);
			// Only the KnockBackTarget attribute blocks a footprint cell here; Empty, Creature and
			// other attributes all pass. The first cell sets the flag and the other three can only
			// clear it.
			if(tile._attribute == TileAttr.KnockBackTarget)
			{
				isMoveable = false;
			}
			else
			{
				isMoveable = true;
			}
			
			tile = GameHandler.data.GetTileInfo(targetTileId + 1);
			if(tile._attribute == TileAttr.KnockBackTarget)
			{
				isMoveable = false;
			}
			
			tile = GameHandler.data.GetTileInfo(targetTileId + GameHandler.data.tileXCount);
			if(tile._attribute == TileAttr.KnockBackTarget)
			{
				isMoveable = false;
			}
			
			tile = GameHandler.data.GetTileInfo(targetTileId + 1 + GameHandler.data.tileXCount);
			if(tile._attribute == TileAttr.KnockBackTarget)
			{
				isMoveable = false;
			}
			
			//이동가능한 오브젝트가 놓여있는지 체크
			bool isMoveableObject = tile._tileObjectInfo.IsMoveableObject()
				&& GameHandler.data.GetTileInfo(targetTileId)._tileObjectInfo.IsMoveableObject()
				&& GameHandler.data.GetTileInfo(targetTileId + 1)._tileObjectInfo.IsMoveableObject()
				&& GameHandler.data.GetTileInfo(targetTileId + GameHandler.data.tileXCount)._tileObjectInfo.IsMoveableObject();
			
			// At this point tile holds the bottom-right cell, so together with the three explicit
			// lookups the object test covers all four cells.
			return isMoveable && isMoveableObject;
		}
	
		/// <summary>
		/// 이동가능한 타일 구하기
		/// </summary>
		/// <returns>The moveable tile list.</returns>
		/// <param name="moveCreature">Move creature.</param>
		/// <param name="tiles">Tiles.</param>
		public static int GetMoveableTileList(CreatureActivatior moveCreature, List<int> tiles)
		{
			// A null list returns 0 with nothing added. Otherwise the return value is the list's
			// total Count, which includes any entries the caller put in beforehand.
			if(null == tiles)
			{
				return 0;
			}
			
			// Penalized creatures, those flagged opposite elemental or in the MovePenalty
			// situation, get only adjacent tiles. All others may pick any tile on the board that
			// passes IsMoveableTile, with no distance limit.
			if(true == moveCreature.GetCreatureGameData().isOppositeElemental 
				|| Situation.MovePenalty == moveCreature.situation)
			{
				//속성패널티가 있는 크리쳐
				GetMoveableTileListForOpponetElementalCreature(moveCreature, tiles);
			}
			else
			{
				//일반 크리쳐
				foreach(KeyValuePair<int, Tile>kvp in GameHandler.data.tileInfos)
				{		
					// For a big boss each tile is tested as a possible anchor, so the list holds
					// anchor ids, not every cell the boss would cover.
					if(true == IsMoveableTile(moveCreature, kvp.Value))
					{
						//현재 이동가능 타일은 리스트에서 제외시킴
						if(moveCreature.GetCreatureGameData().tileIndexArray[0] == kvp.Value._tileId)
						{							
							// Repeats the anchor exclusion already made inside IsMoveableTile, so
							// the current tile never enters the list.
							continue;
						}
						
						tiles.Add(kvp.Value._tileId);					
					}
				}
			}
			
			return tiles.Count;
		}		

		/// <summary>
		/// 이동가능한 타일이 존재하는지 체크
		/// </summary>
		/// <returns><c>true</c>, if have moveable tile list was ised, <c>false</c> otherwise.</returns>
		/// <param name="moveCreature">Move creature.</param>
		public static bool IsHaveMoveableTileList(CreatureActivatior moveCreature)
		{
			// Takes the same two paths and runs the same tests as GetMoveableTileList, but returns
			// true at the first passing tile instead of building a list.
			if(true == moveCreature.GetCreatureGameData().isOppositeElemental
				|| Situation.MovePenalty == moveCreature.situation)
			{
				//속성패널티가 있는 크리쳐
				int curTile = moveCreature.GetCreatureGameData().tileIndexArray[0];
				int tmpTile = -1;
				
				// These neighbor offsets match those in
				// GetMoveableTileListForOpponetElementalCreature. A change to one set needs the
				// same change in the other, or the two methods will disagree about whether a move
				// exists.
				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					switch(dir)
					{				
					case AttackDir.Bottom:
						tmpTile = curTile + GameHandler.data.tileXCount;
						break;
					case AttackDir.BottomLeft:
						tmpTile = curTile + GameHandler.data.tileXCount - 1;
						break;
					case AttackDir.BottomRight:
						tmpTile = curTile + GameHandler.data.tileXCount + 1;
						break;
					case AttackDir.Left:
						tmpTile = curTile - 1;
						break;
					case AttackDir.Right:
						tmpTile = curTile + 1;
						break;
					case AttackDir.Top:
						tmpTile = curTile - GameHandler.data.tileXCount;
						break;
					case AttackDir.TopLeft:
						tmpTile = curTile - GameHandler.data.tileXCount - 1;
						break;
					case AttackDir.TopRight:
						tmpTile = curTile - GameHandler.data.tileXCount + 1;
						break;
					}
					
					//이동가능 타일이 있다
					if(true == IsMoveableTile(moveCreature, tmpTile) && true == VerifySkillTargetTileId(dir, curTile, tmpTile))
					{
						return true;
					}
				}
			}
			else
			{
				//일반 크리쳐
				foreach(KeyValuePair<int, Tile>kvp in GameHandler.data.tileInfos)
				{	
					if(true == IsMoveableTile(moveCreature, kvp.Value))
					{
						//현재 이동가능 타일은 리스트에서 제외시킴
						if(moveCreature.GetCreatureGameData().tileIndexArray[0] == kvp.Value._tileId)
						{							
							continue;
						}
						
						return true;
					}
				}
			}
			
			// Reached only when every candidate failed; for a penalized creature that means all
			// eight neighbors.
			return false;
		}
		
		/// <summary>
		/// 이동가능 타일을 표시
		/// </summary>
		/// <param name="moveCreature">Move creature.</param>
		/// <param name="isEnable">If set to <c>true</c> is enable.</param>	
		public static void ShowMovableMark(CreatureActivatior moveCreature, bool isEnable)
		{
			// A null creature clears the mark on every tile and ignores isEnable.
			if(null == moveCreature)
			{
				foreach(KeyValuePair<int, Tile>kvp in GameHandler.data.tileInfos)
				{
					kvp.Value.EnableMoveableMark(false);
				}
				
				return;
			}
			
			int sub = -1;
			Tile targetTile = null;
			
			// Penalized creatures are marked from moveableTileIds, so FindMoveableTiles must run
			// first to refresh that list. Marking against an old list would show old destinations.
			if(true == moveCreature.GetCreatureGameData().isOppositeElemental 
				|| Situation.MovePenalty == moveCreature.situation)
			{
				//이동가능 타일 리스트 생성
				moveCreature.FindMoveableTiles();
				
				//크리쳐의 이동 가능 타일에 대한 표시
				foreach(KeyValuePair<int, Tile>kvp in GameHandler.data.tileInfos)
				{	
					// Every tile is switched on or off in this loop, so marks from an earlier call
					// are replaced.
					if(true == isEnable)
					{
						if(true == IsMoveableTile(kvp.Value._tileId, moveCreature.moveableTileIds))
						{
							kvp.Value.EnableMoveableMark(true);
						}
						else
						{
							kvp.Value.EnableMoveableMark(false);
						}
					}
					else
					{
						kvp.Value.EnableMoveableMark(false);
					}
				}
			}
			else
			{
				//일반 크리쳐의 이동 가능 타일에 대한 표시
				foreach(KeyValuePair<int, Tile>kvp in GameHandler.data.tileInfos)
				{				
					if(true == isEnable)
					{
						// For a big boss the anchor and its three other footprint cells are lit.
						// Tiles that fail are not switched off here, because that would erase
						// footprint cells lit by an earlier anchor in the same pass. Marks from a
						// previous call therefore stay unless the caller clears them first, for
						// example by passing a null creature.
						if(true == moveCreature.IsBigBoss())
						{
							//빅보스 이동 가능 							
							sub = kvp.Value._tileId;
							
							if(true == IsMoveableTile(moveCreature, kvp.Value))
							{
								kvp.Value.EnableMoveableMark(true);
								
								// The three extra lookups are used without null checks.
								// IsMoveableTile has already rejected anchors in the last column,
								// so sub + 1 stays on the anchor's row.
								targetTile = GameHandler.data.GetTileInfo(sub + 1);
								targetTile.EnableMoveableMark(true);
								
								targetTile = GameHandler.data.GetTileInfo(sub + GameHandler.data.tileXCount);
								targetTile.EnableMoveableMark(true);
								
								targetTile = GameHandler.data.GetTileInfo(sub + 1 + GameHandler.data.tileXCount);
								targetTile.EnableMoveableMark(true);
							}
						}
						else
						{
							//일반 이동 가능
							if(true == IsMoveableTile(moveCreature, kvp.Value))
							{
								kvp.Value.EnableMoveableMark(true);
							}
							else
							{
								kvp.Value.EnableMoveableMark(false);
							}
						}
					}
					else
					{
						kvp.Value.EnableMoveableMark(false);
					}
				}
			}
		}
		
		
		/// <summary>
		/// 공격 가능 타일 정보 (타겟 정보 포함 )
		/// </summary>
		/// <returns>The attackable target list.</returns>
		/// <param name="attacker">Attacker.</param>
		/// <param name="attackableTiles">Attackable tiles.</param>
		public static void GetAttackableTileList(CreatureActivatior attacker, int targetTileId, List<Tile> attackableTiles)
		{			
			// Collects tiles that hold a live enemy next to the attacker, in a direction the
			// attacker has an arrow for. The list is cleared first, so earlier contents are lost.
			if(null == attackableTiles)
			{
				return;
			}
			
			attackableTiles.Clear();
			
			List<int> bossTargetTileList = null;
			// targetTileId -1 means use the attacker's current tiles. Any other value is a
			// hypothetical anchor, expanded to the 2x2 footprint for a big boss: with xCount 5 and
			// targetTileId 6, the list becomes 6, 7, 11, 12.
			if(-1 != targetTileId)
			{
				//이동후
				bossTargetTileList = new List<int>();
				
				bossTargetTileList.Add(targetTileId);
				
				if(true == attacker.IsBigBoss())
				{
					//빅보스 일 경우 4칸에 대한 계산도 수행
					bossTargetTileList.Add(targetTileId + 1);
					// bossTargetTileList[1] + tileXCount is the bottom-right cell, the same as
					// targetTileId + 1 + tileXCount.
					bossTargetTileList.Add(bossTargetTileList[0] + GameHandler.data.tileXCount);
					bossTargetTileList.Add(bossTargetTileList[1] + GameHandler.data.tileXCount);
				}
			}
			
			int tileId = -1;
			
			if(true == attacker.IsBigBoss())
			{
				//빅보스 처리
				for(int cnt = 0 ; cnt < 4 ; ++cnt)
				{
					//빅보스 이동 후
					if(-1 == targetTileId)
					{
						tileId = attacker.GetCreatureGameData().tileIndexArray[cnt];
					}
					else
					{
						//빅보스 이동 전
						tileId = bossTargetTileList[cnt];
					}
					
					// Each footprint cell skips a fixed set of directions. For the top-left cell
					// that set includes Right, Bottom and BottomRight, which from there land on
					// the boss's own cells.
					for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
					{
						//첫칸일 경우
						if(cnt == 0)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Bottom 
								|| dir == AttackDir.BottomRight || dir == AttackDir.Right 
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						//두번째칸일 경우
						else if(cnt == 1)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Left || dir == AttackDir.BottomLeft
								|| dir == AttackDir.Bottom || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//세번째칸일 경우
						else if(cnt == 2)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Top || dir == AttackDir.TopRight 
								|| dir == AttackDir.Right || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//네번째칸일 경우
						else if(cnt == 3)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Left
								|| dir == AttackDir.Start || dir == AttackDir.Top   
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						
						//해당 방향에 화살표가 있는지 체크
						if(attacker.GetAttackDirCount(dir) < 1)
						{
							continue;
						}
						
						// FindTileByAttackDir returns null for off-board and Empty tiles, so only
						// occupied tiles go on to the creature checks.
						Tile targetTile = FindTileByAttackDir(tileId, dir);
						if(null == targetTile)
						{
							continue;						
						}
						
						if(null == targetTile._linkedCreature)
						{
							continue;
						}
						
						// Creatures at 0 hp and same-team creatures are dropped. There is no
						// duplicate check, so a tile reached from two cells is added once for
						// each; for instance, the top-left cell's Top and the top-right cell's
						// TopLeft reach the same tile.
						if(0 == targetTile._linkedCreature.GetCreatureHp())
						{
							continue;
						}
						
						//아군이면 패스
						if(attacker.GetCreatureGameData().teamSide == targetTile._linkedCreature.GetCreatureGameData().teamSide)
						{
							continue;
						}
						
						attackableTiles.Add(targetTile);
					}
				}
			}
			else
			{
				if(-1 == targetTileId)
				{
					// A non-boss attacker checks a single tile: its anchor, or the hypothetical
					// tile when one was given.
					tileId = attacker.GetCreatureGameData().tileIndexArray[0];
				}
				else
				{
					//빅보스 이동 전
					tileId = bossTargetTileList[0];
				}

				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					//해당 방향에 화살표가 있는지 체크
					if(attacker.GetAttackDirCount(dir) < 1)
					{
						continue;
					}
					
					Tile targetTile = FindTileByAttackDir(tileId, dir);
					if(null == targetTile)
					{
						continue;						
					}
					
					if(null == targetTile._linkedCreature)
					{
						continue;
					}
					
					if(0 == targetTile._linkedCreature.GetCreatureHp())
					{
						continue;
					}
					
					//아군이면 패스
					if(attacker.GetCreatureGameData().teamSide == targetTile._linkedCreature.GetCreatureGameData().teamSide)
					{
						continue;
					}
					
					attackableTiles.Add(targetTile);
				}
			}
		}
		
		/// <summary>
		/// 공격 가능 타겟 리스트를 구한다.
		/// </summary>
		/// <param name="attacker">Attacker.</param>
		/// <param name="attackableTargets">Attackable targets.</param>
		public static void GetAttackableTargetList(CreatureActivatior attacker, int targetTileId, List<CreatureActivatior> attackableTargets)
		{
			// Makes the same selection as GetAttackableTileList but collects creatures through
			// FindCreatureByAttackDir, which only finds them on Creature or BigBoss tiles. The
			// list is cleared first.
			if(null == attackableTargets)
			{
				return;
			}
			
			attackableTargets.Clear();
			
			List<int> bossTargetTileList = null;
			
			if(-1 != targetTileId)
			{
				//이동후
				bossTargetTileList = new List<int>();
				
				bossTargetTileList.Add(targetTileId);
				
				if(true == attacker.IsBigBoss())
				{
					//빅보스 일 경우 4칸에 대한 계산도 수행
					bossTargetTileList.Add(targetTileId + 1);
					bossTargetTileList.Add(bossTargetTileList[0] + GameHandler.data.tileXCount);
					bossTargetTileList.Add(bossTargetTileList[1] + GameHandler.data.tileXCount);
				}
			}
			
			int tileId = -1;
			
			if(true == attacker.IsBigBoss())
			{
				//빅보스 처리
				for(int cnt = 0 ; cnt < 4 ; ++cnt)
				{				
					//빅보스 이동 후
					if(-1 == targetTileId)
					{
						tileId = attacker.GetCreatureGameData().tileIndexArray[cnt];
					}
					else
					{
						//빅보스 이동 전
						tileId = bossTargetTileList[cnt];
					}

					for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
					{
						//첫칸일 경우
						if(cnt == 0)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Bottom 
								|| dir == AttackDir.BottomRight || dir == AttackDir.Right 
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						//두번째칸일 경우
						else if(cnt == 1)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Left || dir == AttackDir.BottomLeft
								|| dir == AttackDir.Bottom || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//세번째칸일 경우
						else if(cnt == 2)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Top || dir == AttackDir.TopRight 
								|| dir == AttackDir.Right || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//네번째칸일 경우
						else if(cnt == 3)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Left
								|| dir == AttackDir.Start || dir == AttackDir.Top   
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						
						//해당 방향에 화살표가 있는지 체크
						if(attacker.GetAttackDirCount(dir) < 1)
						{
							continue;
						}
						
						CreatureActivatior target = null;
						
						int id = FindCreatureByAttackDir(tileId, dir, out target);
		
						if(null == target)
						{
							continue;						
						}
						
						if(attacker == target.gameObject)
						{
							continue;
						}
						
						// The dead and same-team filters match GetAttackableTileList, and so does
						// the lack of a duplicate check: a creature reached more than once is
						// added more than once.
						if(0 == target.GetCreatureHp())
						{
							continue;
						}
						
						//아군이면 패스
						if(attacker.GetCreatureGameData().teamSide == target.GetCreatureGameData().teamSide)
						{
							continue;
						}
						
						attackableTargets.Add(target);
					}
				}
			}
			else
			{
				if(-1 == targetTileId)
				{
					tileId = attacker.GetCreatureGameData().tileIndexArray[0];
				}
				else
				{
					//빅보스 이동 전
					tileId = bossTargetTileList[0];
				}

				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					//해당 방향에 화살표가 있는지 체크
					if(attacker.GetAttackDirCount(dir) < 1)
					{
						continue;
					}
					
					CreatureActivatior target = null;
					
					int id = FindCreatureByAttackDir(tileId, dir, out target);
	
					if(null == target)
					{
						continue;						
					}
					
					if(0 == target.GetCreatureHp())
					{
						continue;
					}
					
					//아군이면 패스
					if(attacker.GetCreatureGameData().teamSide == target.GetCreatureGameData().teamSide)
					{
						continue;
					}
					
					attackableTargets.Add(target);
				}
			}
		}
		
		public static List<CreatureActivatior> GetAttackableTargetListAtTile(int tileId, CreatureActivatior attacker)
		{
			// Always evaluates a hypothetical position and returns a new list on each call. The
			// per-cell filters below sit behind IsBigBoss, so a non-boss attacker with its single
			// cell runs only cnt 0, with no directions skipped.
			List<CreatureActivatior> possibleTargetList = new List<CreatureActivatior>();
			List<int> bossTargetTileList = new List<int>();
			
			
			bossTargetTileList.Add(tileId);
			if(true == attacker.IsBigBoss())
			{
				//빅보스 일 경우 4칸에 대한 계산도 수행
				bossTargetTileList.Add(tileId + 1);
				bossTargetTileList.Add(bossTargetTileList[0] + GameHandler.data.tileXCount);
				bossTargetTileList.Add(bossTargetTileList[1] + GameHandler.data.tileXCount);
			}
			

			for(int cnt = 0 ; cnt < bossTargetTileList.Count ; ++cnt)
			{				
				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					//첫칸일 경우
					if(cnt == 0 && attacker.IsBigBoss())
					{
						if(dir == AttackDir.BottomLeft || dir == AttackDir.Bottom 
							|| dir == AttackDir.BottomRight || dir == AttackDir.Right 
							|| dir == AttackDir.TopRight)
						{
							continue;
						}
					}
					//두번째칸일 경우
					else if(cnt == 1 && attacker.IsBigBoss())
					{
						if(dir == AttackDir.Start || dir == AttackDir.Left || dir == AttackDir.BottomLeft
							|| dir == AttackDir.Bottom || dir == AttackDir.BottomRight)
						{
							continue;
						}
					}
					//세번째칸일 경우
					else if(cnt == 2 && attacker.IsBigBoss())
					{
						if(dir == AttackDir.Start || dir == AttackDir.Top || dir == AttackDir.TopRight 
							|| dir == AttackDir.Right || dir == AttackDir.BottomRight)
						{
							continue;
						}
					}
					//네번째칸일 경우
					else if(cnt == 3 && attacker.IsBigBoss())
					{
						if(dir == AttackDir.BottomLeft || dir == AttackDir.Left
							|| dir == AttackDir.Start || dir == AttackDir.Top   
							|| dir == AttackDir.TopRight)
						{
							continue;
						}
					}
					
					//해당 방향에 화살표가 있는지 체크
					if(attacker.GetAttackDirCount(dir) < 1)
					{
						continue;
					}
					
					CreatureActivatior target = null;
					
					int id = FindCreatureByAttackDir(bossTargetTileList[cnt], dir, out target);
	
					if(null == target)
					{
						continue;						
					}
					
					// Drops the attacker itself before the hp and team checks run.
					if(attacker == target)
					{
						continue;
					}
					
					if(0 == target.GetCreatureHp())
					{
						continue;
					}
					
					//아군이면 패스
					if(attacker.GetCreatureGameData().teamSide == target.GetCreatureGameData().teamSide)
					{
						continue;
					}
					
					possibleTargetList.Add(target);
				}
			}
			
			return possibleTargetList;
		}
		
		public static List<Tile> GetAttackableTileListAtTile(int tileId, CreatureActivatior attacker)
		{
			// Tile-returning twin of GetAttackableTargetListAtTile for a hypothetical anchor. It
			// reads occupancy from the board as it stands now, not as it would be after the move.
			List<Tile> attackableTiles = new List<Tile>();
			List<int> bossTargetTileList = new List<int>();
			
			
			bossTargetTileList.Add(tileId);
			if(true == attacker.IsBigBoss())
			{
				//빅보스 일 경우 4칸에 대한 계산도 수행
				bossTargetTileList.Add(tileId + 1);
				bossTargetTileList.Add(bossTargetTileList[0] + GameHandler.data.tileXCount);
				bossTargetTileList.Add(bossTargetTileList[1] + GameHandler.data.tileXCount);
			}
			

			for(int cnt = 0 ; cnt < bossTargetTileList.Count ; ++cnt)
			{				
				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					//첫칸일 경우
					if(cnt == 0 && attacker.IsBigBoss())
					{
						if(dir == AttackDir.BottomLeft || dir == AttackDir.Bottom 
							|| dir == AttackDir.BottomRight || dir == AttackDir.Right 
							|| dir == AttackDir.TopRight)
						{
							continue;
						}
					}
					//두번째칸일 경우
					else if(cnt == 1 && attacker.IsBigBoss())
					{
						if(dir == AttackDir.Start || dir == AttackDir.Left || dir == AttackDir.BottomLeft
							|| dir == AttackDir.Bottom || dir == AttackDir.BottomRight)
						{
							continue;
						}
					}
					//세번째칸일 경우
					else if(cnt == 2 && attacker.IsBigBoss())
					{
						if(dir == AttackDir.Start || dir == AttackDir.Top || dir == AttackDir.TopRight 
							|| dir == AttackDir.Right || dir == AttackDir.BottomRight)
						{
							continue;
						}
					}
					//네번째칸일 경우
					else if(cnt == 3 && attacker.IsBigBoss())
					{
						if(dir == AttackDir.BottomLeft || dir == AttackDir.Left
							|| dir == AttackDir.Start || dir == AttackDir.Top   
							|| dir == AttackDir.TopRight)
						{
							continue;
						}
					}
					
					//해당 방향에 화살표가 있는지 체크
					if(attacker.GetAttackDirCount(dir) < 1)
					{
						continue;
					}
					
					Tile targetTile = FindTileByAttackDir(bossTargetTileList[cnt], dir);
					if(null == targetTile)
					{
						continue;						
					}
					
					if(null == targetTile._linkedCreature)
					{
						continue;
					}
					
					if(0 == targetTile._linkedCreature.GetCreatureHp())
					{
						continue;
					}
					
					//아군이면 패스
					if(attacker.GetCreatureGameData().teamSide == targetTile._linkedCreature.GetCreatureGameData().teamSide)
					{
						continue;
					}
					
					attackableTiles.Add(targetTile);
				}
			}
			
			return attackableTiles;
		}
		
		/// <summary>
		/// 주어진 타일로 부터 공격방향에 위치한 타일을 구한다.
		/// </summary>
		/// <returns>The tile by attack dir.</returns>
		/// <param name="currentTileId">Current tile identifier.</param>
		/// <param name="attackDir">Attack dir.</param>
		public static Tile FindTileByAttackDir(int currentTileId, AttackDir attackDir)
		{
			// tmpId starts at -1 and only the cases below assign it, so a direction with no case
			// looks up id -1.
			int tmpId = -1;
			
			switch(attackDir)
			{
			// Bottom and Top only need a bound on the id, because moving a whole row cannot change
			// the column. With 20 tiles and xCount 5, Bottom from 17 is 22, so the result is null.
			case AttackDir.Bottom:
				tmpId = currentTileId + GameHandler.data.tileXCount;
				if(tmpId > GameHandler.data.GetTileCount() - 1)
				{
					return null;
				}
				break;
			case AttackDir.Left:
				// Left is refused when the result is negative or lands in column 3.
				tmpId = currentTileId - 1;
				if(tmpId < 0 || (tmpId % GameHandler.data.tileXCount) == 3)
				{					
					return null;
				}
				break;
			// Diagonals first take the horizontal step with the same edge test as Left or Right,
			// then the vertical step with a bounds test.
			case AttackDir.BottomLeft:
				tmpId = currentTileId - 1;
				if(tmpId < 0 || (tmpId % GameHandler.data.tileXCount) == 3)
				{
					return null;
				}
				tmpId = tmpId + GameHandler.data.tileXCount;
				if(tmpId > GameHandler.data.GetTileCount() - 1)
				{
					return null;
				}
				break;
			case AttackDir.TopLeft:
				tmpId = currentTileId - 1;
				if(tmpId < 0 || (tmpId % GameHandler.data.tileXCount) == 3)
				{
					return null;
				}
				tmpId = tmpId - GameHandler.data.tileXCount;
				if(tmpId < 0)
				{
					return null;
				}
				break;
			case AttackDir.Right:
				// Right is refused past the last id, or when the result falls in column 0, which
				// is where a step right from the last column wraps to. With xCount 5, tile 14 plus
				// one is 15, column 0, so the result is null.
				tmpId = currentTileId + 1;
				if(tmpId > GameHandler.data.GetTileCount() - 1 || (tmpId % GameHandler.data.tileXCount) == 0)
				{
					return null;
				}
				break;
			case AttackDir.BottomRight:
				tmpId = currentTileId + 1;
				if(tmpId > GameHandler.data.GetTileCount() - 1 || (tmpId % GameHandler.data.tileXCount) == 0)
				{
					return null;
				}
				tmpId = tmpId + GameHandler.data.tileXCount;
				if(tmpId > GameHandler.data.GetTileCount() - 1)
				{
					return null;
				}
				break;
			case AttackDir.TopRight:
				tmpId = currentTileId + 1;
				if(tmpId > GameHandler.data.GetTileCount() - 1 || (tmpId % GameHandler.data.tileXCount) == 0)
				{
					return null;
				}
				tmpId = tmpId - GameHandler.data.tileXCount;
				if(tmpId < 0)
				{
					return null;
				}
				break;
			case AttackDir.Top:
				tmpId = currentTileId - GameHandler.data.tileXCount;
				if(tmpId < 0)
				{
					return null;
				}
				break;		
			}
			
			Tile targetTile = GameHandler.data.GetTileInfo(tmpId);
			
			if(null == targetTile)
			{
				return null;
			}

			// An Empty tile comes back as null, so callers only ever get tiles whose attribute is
			// not Empty.
			if(targetTile._attribute == TileAttr.Empty)
			{
				targetTile = null;
			}

			return targetTile;
		}
		
		/// <summary>
		/// 주어진 타일로 부터 공격방향에 위치한 크리쳐를 구한다.
		/// </summary>
		/// <returns>The creature by attack dir.</returns>
		/// <param name="tileId">Tile identifier.</param>
		/// <param name="attackDir">Attack dir.</param>
		public static int FindCreatureByAttackDir(int tileId, AttackDir attackDir, out CreatureActivatior target)
		{
			// Returns the neighbor id whenever it is on the board, even if no creature stands
			// there, and -1 when the step leaves the board or the lookup fails. target is set only
			// for Creature or BigBoss tiles that have a linked creature.
			int tmpId = -1;
			target = null;
			
			switch(attackDir)
			{
			case AttackDir.Bottom:
				tmpId = tileId + GameHandler.data.tileXCount;
				if(tmpId > GameHandler.data.GetTileCount() - 1)
				{
					return -1;
				}
				break;
			case AttackDir.Left:
				tmpId = tileId - 1;
				if(tmpId < 0 || (tmpId % GameHandler.data.tileXCount) == 3)
				{					
					return -1;
				}
				break;
			case AttackDir.BottomLeft:
				tmpId = tileId - 1;
				if(tmpId < 0 || (tmpId % GameHandler.data.tileXCount) == 3)
				{
					return -1;
				}
				tmpId = tmpId + GameHandler.data.tileXCount;
				if(tmpId > GameHandler.data.GetTileCount() - 1)
				{
					return -1;
				}
				break;
			case AttackDir.TopLeft:
				tmpId = tileId - 1;
				if(tmpId < 0 || (tmpId % GameHandler.data.tileXCount) == 3)
				{
					return -1;
				}
				tmpId = tmpId - GameHandler.data.tileXCount;
				if(tmpId < 0)
				{
					return -1;
				}
				break;
			case AttackDir.Right:
				tmpId = tileId + 1;
				if(tmpId > GameHandler.data.GetTileCount() - 1 || (tmpId % GameHandler.data.tileXCount) == 0)
				{
					return -1;
				}
				break;
			case AttackDir.BottomRight:
				tmpId = tileId + 1;
				if(tmpId > GameHandler.data.GetTileCount() - 1 || (tmpId % GameHandler.data.tileXCount) == 0)
				{
					return -1;
				}
				tmpId = tmpId + GameHandler.data.tileXCount;		
				if(tmpId > GameHandler.data.GetTileCount() - 1)	
				{
					return -1;
				}
				break;
			case AttackDir.TopRight:
				tmpId = tileId + 1;
				if(tmpId > GameHandler.data.GetTileCount() - 1 || (tmpId % GameHandler.data.tileXCount) == 0)
				{
					return -1;
				}
				tmpId = tmpId - GameHandler.data.tileXCount;
				if(tmpId < 0)
				{
					return -1;
				}
				break;
			case AttackDir.Top:
				tmpId = tileId - GameHandler.data.tileXCount;
				if(tmpId < 0)
				{
					return -1;
				}
				break;		
			}
			
			Tile targetTile = GameHandler.data.GetTileInfo(tmpId);

			if(null == targetTile)
			{
				target = null;
				return -1;
			}

			// A tile with any other attribute leaves target null but still returns tmpId.
			// GetAttackDirection relies on that id to find dead targets.
			if(targetTile._attribute == TileAttr.Creature || targetTile._attribute == TileAttr.BigBoss)
			{
				if(null != targetTile._linkedCreature)
				{
					target = targetTile._linkedCreature;
				}
			}
			
			return tmpId;
		}
		
		/// <summary>
		/// 타겟이 존재하는 타일의 방향을 얻는다.
		/// </summary>
		/// <returns>The attack dir.</returns>
		/// <param name="attacker">Attacker.</param>
		/// <param name="target">Target.</param>
		public static AttackDir GetAttackDirectionTargetTile(CreatureActivatior attacker, CreatureActivatior target, int targetTileId, bool isCheckArrow)
		{			
			// For a big boss, targetTileId is overwritten with each footprint cell, so the value
			// passed in only matters for other attackers, where it is their own tile.
			if(true == attacker.IsBigBoss())
			{
				for(int cnt = 0 ; cnt < 4 ; ++cnt)
				{				
					targetTileId = attacker.GetCreatureGameData().tileIndexArray[cnt];
					for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
					{
						//첫칸일 경우
						if(cnt == 0)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Bottom 
								|| dir == AttackDir.BottomRight || dir == AttackDir.Right 
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						//두번째칸일 경우
						else if(cnt == 1)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Left || dir == AttackDir.BottomLeft
								|| dir == AttackDir.Bottom || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//세번째칸일 경우
						else if(cnt == 2)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Top || dir == AttackDir.TopRight 
								|| dir == AttackDir.Right || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//네번째칸일 경우
						else if(cnt == 3)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Left
								|| dir == AttackDir.Start || dir == AttackDir.Top   
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						
						//해당 방향에 화살표가 있는지 체크
						if(true == isCheckArrow)
						{
							if(attacker.GetAttackDirCount(dir) < 1)
							{
								continue;
							}
						}
	
						CreatureActivatior checkTarget = null;
						int id = FindCreatureByAttackDir(targetTileId, dir, out checkTarget);
						// Returns the first direction, in loop order, whose neighbor holds target.
						// A null target matches the first checked direction whose neighbor has no
						// creature.
						if(checkTarget == target)
						{
							return dir;
						}
					}
				}
			}
			else
			{
				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					//해당 방향에 화살표가 있는지 체크
					if(true == isCheckArrow)
					{
						if(attacker.GetAttackDirCount(dir) < 1)
						{
							continue;
						}
					}

					CreatureActivatior checkTarget = null;
					int id = FindCreatureByAttackDir(targetTileId, dir, out checkTarget);
					if(checkTarget == target)
					{
						return dir;
					}
				}
			}
			
			// Start is the "no direction found" result across all of these overloads.
			return AttackDir.Start;
		}
		
		/// <summary>
		/// 타겟이 존재하는 타일의 방향을 얻는다.
		/// </summary>
		/// <returns>The attack dir.</returns>
		/// <param name="attacker">Attacker.</param>
		/// <param name="target">Target.</param>
		public static AttackDir GetAttackDirection(CreatureActivatior attacker, CreatureActivatior target, bool isCheckArrow = true)
		{
			// A null attacker or null target returns Start before any lookup.
			if(null == attacker)
			{
				return AttackDir.Start;
			}
			
			if(null == target)
			{
				return AttackDir.Start;
			}
			
			// tileId starts as the anchor for the single-tile path and is overwritten per cell for
			// a big boss.
			int tileId = attacker.GetCreatureGameData().tileIndexArray[0];
			if(true == attacker.IsBigBoss())
			{
				for(int cnt = 0 ; cnt < 4 ; ++cnt)
				{				
					tileId = attacker.GetCreatureGameData().tileIndexArray[cnt];
					for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
					{
						//첫칸일 경우
						if(cnt == 0)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Bottom 
								|| dir == AttackDir.BottomRight || dir == AttackDir.Right 
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						//두번째칸일 경우
						else if(cnt == 1)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Left || dir == AttackDir.BottomLeft
								|| dir == AttackDir.Bottom || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//세번째칸일 경우
						else if(cnt == 2)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Top || dir == AttackDir.TopRight 
								|| dir == AttackDir.Right || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//네번째칸일 경우
						else if(cnt == 3)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Left
								|| dir == AttackDir.Start || dir == AttackDir.Top   
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						
						//해당 방향에 화살표가 있는지 체크
						if(true == isCheckArrow)
						{
							if(attacker.GetAttackDirCount(dir) < 1)
							{
								continue;
							}
						}
	
						CreatureActivatior checkTarget = null;
						
						int id = FindCreatureByAttackDir(tileId, dir, out checkTarget);
						
						// A target at 0 hp is matched by tile id instead of by reference.
						// SyncCreatureTilePosition writes a dead creature's tile as Empty with no
						// link, so FindCreatureByAttackDir finds no creature there. The id must be
						// above -1 and equal the target's anchor.
						if(0 == target.GetCreatureHp())
						{
							if(-1 < id && target.GetCreatureGameData().tileIndexArray[0] == id)
							{
								return dir;
							}
						}
						else if(checkTarget == target)
						{
							return dir;
						}
					}
				}
			}
			else
			{
				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					//해당 방향에 화살표가 있는지 체크
					if(true == isCheckArrow)
					{
						if(attacker.GetAttackDirCount(dir) < 1)
						{
							continue;
						}
					}

					CreatureActivatior checkTarget = null;
					
					int id = FindCreatureByAttackDir(tileId, dir, out checkTarget);
					
					if(0 == target.GetCreatureHp())
					{
						if(-1 < id && target.GetCreatureGameData().tileIndexArray[0] == id)
						{
							return dir;
						}
					}
					else if(checkTarget == target)
					{
						return dir;
					}
				}
			}
					
			return AttackDir.Start;
		}
		
		/// <summary>
		/// 타겟이 존재하는 타일의 방향을 얻는다.
		/// </summary>
		/// <returns>The attack dir.</returns>
		/// <param name="attacker">Attacker.</param>
		/// <param name="target">Target.</param>
		public static AttackDir GetAttackDirection(int attackerTileIndex, int targetTileIndex, CreatureGameData attackerGameData, bool isCheckArrow)
		{
			// Works without creature objects: boss status comes from creatureType and the
			// footprint is rebuilt from attackerTileIndex, so a hypothetical position can be
			// tested.
			if(attackerGameData.creatureType == CreatureType.BigBossNPC || attackerGameData.creatureType == CreatureType.BigBossCombineNPC)
			{
				List<int> bossTileList = new List<int>();
				bossTileList.Add(attackerTileIndex);
				bossTileList.Add(attackerTileIndex + 1);
				bossTileList.Add(attackerTileIndex + GameHandler.data.tileXCount);
				bossTileList.Add(attackerTileIndex + 1 + GameHandler.data.tileXCount);
				
				for(int cnt = 0 ; cnt < bossTileList.Count ; ++cnt)
				{				
					for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
					{
						//첫칸일 경우
						if(cnt == 0)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Bottom 
								|| dir == AttackDir.BottomRight || dir == AttackDir.Right 
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						//두번째칸일 경우
						else if(cnt == 1)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Left || dir == AttackDir.BottomLeft
								|| dir == AttackDir.Bottom || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//세번째칸일 경우
						else if(cnt == 2)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Top || dir == AttackDir.TopRight 
								|| dir == AttackDir.Right || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//네번째칸일 경우
						else if(cnt == 3)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Left
								|| dir == AttackDir.Start || dir == AttackDir.Top   
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						
						//해당 방향에 화살표가 있는지 체크
						if(true == isCheckArrow)
						{
							if(attackerGameData.GetAttackDirCount(dir) < 1)
							{
								continue;
							}
						}
						
						Tile targetTile = FindTileByAttackDir(bossTileList[cnt], dir);
						if(null == targetTile)
						{
							continue;						
						}
						
						// Matches by tile id. Because FindTileByAttackDir returns null for Empty
						// tiles, an empty targetTileIndex never matches and the result is Start.
						if(targetTile._tileId == targetTileIndex)
						{
							return dir;
						}
					}
				}
			}
			else
			{
				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					//해당 방향에 화살표가 있는지 체크
					if(true == isCheckArrow)
					{
						if(attackerGameData.GetAttackDirCount(dir) < 1)
						{
							continue;
						}
					}
	
					Tile targetTile = FindTileByAttackDir(attackerTileIndex, dir);
					if(null == targetTile)
					{
						continue;						
					}
					
					if(targetTile._tileId == targetTileIndex)
					{
						return dir;
					}
				}
			}
			
			return AttackDir.Start;
		}
		
		public static AttackDir GetAttackDirection(CreatureGameData attackerGameData, int targetTileIndex, bool isCheckArrow)
		{			
			// Like the overload above, but it reads the attacker's footprint from tileIndexArray,
			// that is, its stored position, instead of taking an explicit anchor.
			if(attackerGameData.creatureType == CreatureType.BigBossNPC || attackerGameData.creatureType == CreatureType.BigBossCombineNPC)
			{				
				for(int cnt = 0 ; cnt < 4 ; ++cnt)
				{				
					for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
					{
						//첫칸일 경우
						if(cnt == 0)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Bottom 
								|| dir == AttackDir.BottomRight || dir == AttackDir.Right 
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						//두번째칸일 경우
						else if(cnt == 1)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Left || dir == AttackDir.BottomLeft
								|| dir == AttackDir.Bottom || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//세번째칸일 경우
						else if(cnt == 2)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Top || dir == AttackDir.TopRight 
								|| dir == AttackDir.Right || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//네번째칸일 경우
						else if(cnt == 3)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Left
								|| dir == AttackDir.Start || dir == AttackDir.Top   
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						
						//해당 방향에 화살표가 있는지 체크
						if(true == isCheckArrow)
						{
							if(attackerGameData.GetAttackDirCount(dir) < 1)
							{
								continue;
							}
						}
						
						Tile targetTile = FindTileByAttackDir(attackerGameData.tileIndexArray[cnt], dir);
						if(null == targetTile)
						{
							continue;						
						}
						
						if(targetTile._tileId == targetTileIndex)
						{
							return dir;
						}
					}
				}
			}
			else
			{
				
				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					//해당 방향에 화살표가 있는지 체크
					if(true == isCheckArrow)
					{
						if(attackerGameData.GetAttackDirCount(dir) < 1)
						{
							continue;
						}
					}
	
					Tile targetTile = FindTileByAttackDir(attackerGameData.tileIndexArray[0], dir);
					if(null == targetTile)
					{
						continue;						
					}
					
					if(targetTile._tileId == targetTileIndex)
					{
						return dir;
					}
				}
			}

			return AttackDir.Start;
		}
		
		public static AttackDir GetAttackDirection(int tileId, CreatureGameData attackerGameData, CreatureActivatior target, bool isCheckArrow)
		{			
			// Hypothetical-anchor version that matches by creature reference. It has no
			// dead-target fallback, so a target at 0 hp whose tile SyncCreatureTilePosition has
			// emptied is not found.
			if(attackerGameData.creatureType == CreatureType.BigBossNPC || attackerGameData.creatureType == CreatureType.BigBossCombineNPC)
			{
				List<int> bossTileList = new List<int>();
				bossTileList.Add(tileId);
				bossTileList.Add(tileId + 1);
				bossTileList.Add(bossTileList[0] + GameHandler.data.tileXCount);
				bossTileList.Add(bossTileList[1] + GameHandler.data.tileXCount);

				for(int cnt = 0 ; cnt < bossTileList.Count ; ++cnt)
				{				
					for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
					{
						//첫칸일 경우
						if(cnt == 0)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Bottom 
								|| dir == AttackDir.BottomRight || dir == AttackDir.Right 
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						//두번째칸일 경우
						else if(cnt == 1)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Left || dir == AttackDir.BottomLeft
								|| dir == AttackDir.Bottom || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//세번째칸일 경우
						else if(cnt == 2)
						{
							if(dir == AttackDir.Start || dir == AttackDir.Top || dir == AttackDir.TopRight 
								|| dir == AttackDir.Right || dir == AttackDir.BottomRight)
							{
								continue;
							}
						}
						//네번째칸일 경우
						else if(cnt == 3)
						{
							if(dir == AttackDir.BottomLeft || dir == AttackDir.Left
								|| dir == AttackDir.Start || dir == AttackDir.Top   
								|| dir == AttackDir.TopRight)
							{
								continue;
							}
						}
						
						//해당 방향에 화살표가 있는지 체크
						if(true == isCheckArrow)
						{
							if(attackerGameData.GetAttackDirCount(dir) < 1)
							{
								continue;
							}
						}
	
						CreatureActivatior checkTarget = null;
						FindCreatureByAttackDir(bossTileList[cnt], dir, out checkTarget);
						if(checkTarget == target)
						{
							return dir;
						}
					}
				}
			}
			else
			{
				for(AttackDir dir = AttackDir.TopLeft; dir < AttackDir.Max; ++dir)
				{
					//해당 방향에 화살표가 있는지 체크
					if(true == isCheckArrow)
					{
						if(attackerGameData.GetAttackDirCount(dir) < 1)
						{
							continue;
						}
					}

					CreatureActivatior checkTarget = null;
					FindCreatureByAttackDir(tileId, dir, out checkTarget);
					if(checkTarget == target)
					{
						return dir;
					}
				}
			}
			
			return AttackDir.Start;
		}
		
		/// <summary>
		/// 주변 타일 구하기
		/// </summary>
		/// <param name="target">Target.</param>
		/// <param name="attackableTiles">Attackable tiles.</param>
		public static void GetSorroundTiles(CreatureActivatior target, List<int> attackableTiles)
		{
			// Appends the ring of tiles around the target, 8 for a normal creature and 12 around a
			// big boss's 2x2 block, without clearing the list. Occupied tiles are added too.
			int tmp = -1;
			int prv = 0;
			
			//공격방향에 대한 체크
			if(true == target.IsBigBoss())
			{				
				//7
				tmp = target.GetCreatureGameData().tileIndexArray[0] - 1;
				// prv holds the row the candidate should be on; a candidate on a different row has
				// wrapped across a side edge and is skipped.
				prv = target.GetCreatureGameData().tileIndexArray[0] / GameHandler.data.tileXCount;
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//-1
				tmp = target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount - 1;
				prv = (target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount) / GameHandler.data.tileXCount;
				// C# integer division truncates toward zero, so a small negative tmp can still
				// yield row 0. VerifyTileInMaxTile is what rejects negative ids.
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//0
				tmp = target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount;
				// Straight up or straight down cannot wrap sideways, so only the range check
				// applies.
				if(true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//1
				tmp = target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount + 1;
				if(true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//2
				tmp = target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount + 2;
				prv = (target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount) / GameHandler.data.tileXCount;
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//4
				tmp = target.GetCreatureGameData().tileIndexArray[0] + 2;
				prv = target.GetCreatureGameData().tileIndexArray[0] / GameHandler.data.tileXCount;
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//6
				tmp = target.GetCreatureGameData().tileIndexArray[2] + 2;
				// The lower-row candidates are measured from tileIndexArray[2], the boss's
				// bottom-left cell. With xCount 6, anchor 7 and bottom-left cell 13, the tiles
				// added in order are 6, 0, 1, 2, 3, 9, 15, 21, 20, 19, 18 and 12.
				prv = target.GetCreatureGameData().tileIndexArray[2] / GameHandler.data.tileXCount; 
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//9
				tmp = target.GetCreatureGameData().tileIndexArray[2] + GameHandler.data.tileXCount + 2;
				prv = (target.GetCreatureGameData().tileIndexArray[2] + GameHandler.data.tileXCount) / GameHandler.data.tileXCount;  
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//10
				tmp = target.GetCreatureGameData().tileIndexArray[2] + GameHandler.data.tileXCount + 1;
				if(true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//11
				tmp = target.GetCreatureGameData().tileIndexArray[2] + GameHandler.data.tileXCount;
				if(true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//3
				tmp = target.GetCreatureGameData().tileIndexArray[2] + GameHandler.data.tileXCount - 1;
				prv = (target.GetCreatureGameData().tileIndexArray[2] + GameHandler.data.tileXCount) / GameHandler.data.tileXCount; 
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//5
				tmp = target.GetCreatureGameData().tileIndexArray[2] - 1;
				prv = target.GetCreatureGameData().tileIndexArray[2] / GameHandler.data.tileXCount; 
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}			
			}
			else
			{
				//0
				tmp = target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount - 1;
				// With xCount 5 and a target at 10 (row 2, column 0), the up-left candidate 4 is
				// on row 0 rather than row 1, so it is skipped.
				prv = (target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount) / GameHandler.data.tileXCount;
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//1
				tmp = target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount;
				if(true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//2
				tmp = target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount + 1;
				prv = (target.GetCreatureGameData().tileIndexArray[0] - GameHandler.data.tileXCount) / GameHandler.data.tileXCount;
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//3
				tmp = target.GetCreatureGameData().tileIndexArray[0] - 1;
				prv = target.GetCreatureGameData().tileIndexArray[0] / GameHandler.data.tileXCount;
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//5
				tmp = target.GetCreatureGameData().tileIndexArray[0] + 1;
				prv = target.GetCreatureGameData().tileIndexArray[0] / GameHandler.data.tileXCount;
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//6
				tmp = target.GetCreatureGameData().tileIndexArray[0] + GameHandler.data.tileXCount - 1;
				prv = (target.GetCreatureGameData().tileIndexArray[0] + GameHandler.data.tileXCount) / GameHandler.data.tileXCount;  
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//7
				tmp = target.GetCreatureGameData().tileIndexArray[0] + GameHandler.data.tileXCount;
				if(true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}
				
				//8
				tmp = target.GetCreatureGameData().tileIndexArray[0] + GameHandler.data.tileXCount + 1;
				prv = (target.GetCreatureGameData().tileIndexArray[0] + GameHandler.data.tileXCount) / GameHandler.data.tileXCount; 
				if(prv == tmp / GameHandler.data.tileXCount && true == VerifyTileInMaxTile(tmp))
				{
					attackableTiles.Add(tmp);
				}		
			}
		}
		
		/// <summary>
		/// 주변 8방향 타일이 모두 비어있는지 여부
		/// </summary>
		/// <returns><c>true</c>, if surround empty tile was ised, <c>false</c> otherwise.</returns>
		/// <param name="targetTile">Target tile.</param>
		public static bool IsSurroundEmptyTile(int targetTile)
		{
			// True only when every checked neighbor is on the board and passes
			// IsMoveableTile(int), meaning it is Empty with a moveable object. Any neighbor off
			// the board makes the result false, so a tile in the first or last row never
			// qualifies.
			int tmp = -1;
			
			//왼쪽모서리
			if(targetTile % GameHandler.data.tileXCount == 0)
			{
				//1
				tmp = targetTile - GameHandler.data.tileXCount;
				// Column 0 skips the three left-side neighbors, the branch for column 3 skips the
				// right-side ones, and other columns check all eight. VerifyTileInMaxTile runs
				// first in each test, so IsMoveableTile never sees an out-of-range id.
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//2
				tmp = targetTile - GameHandler.data.tileXCount + 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//5			
				tmp = targetTile + 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//7
				tmp = targetTile + GameHandler.data.tileXCount;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//8
				tmp = targetTile + GameHandler.data.tileXCount + 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
			}
			//오른쪽 모서리
			else if(targetTile % GameHandler.data.tileXCount == 3)
			{
				//0
				tmp = targetTile - GameHandler.data.tileXCount - 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//1
				tmp = targetTile - GameHandler.data.tileXCount;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//3
				tmp = targetTile - 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//6
				tmp = targetTile + GameHandler.data.tileXCount - 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//7
				tmp = targetTile + GameHandler.data.tileXCount;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
			}
			else
			{	
				//0
				tmp = targetTile - GameHandler.data.tileXCount - 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//1
				tmp = targetTile - GameHandler.data.tileXCount;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//2
				tmp = targetTile - GameHandler.data.tileXCount + 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//3			
				tmp = targetTile - 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//5			
				tmp = targetTile + 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//6
				tmp = targetTile + GameHandler.data.tileXCount - 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//7
				tmp = targetTile + GameHandler.data.tileXCount;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
				
				//8
				tmp = targetTile + GameHandler.data.tileXCount + 1;
				if(false == VerifyTileInMaxTile(tmp) || false == IsMoveableTile(tmp))
				{
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// 회복 타일을 찾는다.
		/// </summary>
		/// <returns>The heal object tile.</returns>
		public static int FindHealObjectTile()
		{
			// Returns the first tile whose object is a heal object, in the iteration order of
			// tileInfos, or -1 when there is none.
			foreach(KeyValuePair<int, Tile>kvp in GameHandler.data.tileInfos)
			{		
				TileObject obj = kvp.Value._tileObjectInfo;
				if(true == obj.IsHealObject())
				{
					return kvp.Value._tileId;
				}
			}
			
			return -1;
		}
		
		/// <summary>
		/// 타일의 점프 넉백 타켓을 구한다.
		/// </summary>
		/// <param name="jumpCreature">Jump creature.</param>
		/// <param name="targetTileId">Target tile identifier.</param>
		/// <param name="knockbackTargets">Knockback targets.</param>
		public static void GetKnockbackTargetByJump(CreatureActivatior jumpCreature, int targetTileId, ref List<CreatureActivatior> knockbackTargets)
		{
			// Appends the creatures on the landing tiles to the caller's list without clearing it.
			// A big boss's landing covers the four footprint cells from targetTileId and excludes
			// the boss itself; a creature that spans several of those cells is added once per
			// cell.
			foreach(KeyValuePair<int, Tile>kvp in GameHandler.data.tileInfos)
			{
				//빅보스일 경우
				if(jumpCreature.IsBigBoss())
				{
					if(kvp.Value._tileId == targetTileId && null != kvp.Value._linkedCreature && kvp.Value._linkedCreature != jumpCreature)
					{
						knockbackTargets.Add(kvp.Value._linkedCreature);
					}
					
					if(kvp.Value._tileId == (targetTileId + 1) && null != kvp.Value._linkedCreature && kvp.Value._linkedCreature != jumpCreature)
					{
						knockbackTargets.Add(kvp.Value._linkedCreature);
					}
					
					if(kvp.Value._tileId == (targetTileId + GameHandler.data.tileXCount) && null != kvp.Value._linkedCreature && kvp.Value._linkedCreature != jumpCreature)
					{
						knockbackTargets.Add(kvp.Value._linkedCreature);
					}
					
					if(kvp.Value._tileId == (targetTileId + 1 + GameHandler.data.tileXCount) && null != kvp.Value._linkedCreature && kvp.Value._linkedCreature != jumpCreature)
					{
						knockbackTargets.Add(kvp.Value._linkedCreature);
					}
				}
				else
				{
					// A normal jumper adds whatever creature is linked to the landing tile, which
					// may be null when the tile is unoccupied, and then stops scanning.
					if(kvp.Value._tileId == targetTileId)
					{
						knockbackTargets.Add(kvp.Value._linkedCreature);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// 현재 크리쳐의 위치와 타일의 위치를 일치 시킨다.
		/// </summary>
		public static void SyncCreatureTilePosition()
		{	
			// All tile info is released before rewriting, so the board reflects only the current
			// creature lists. Call this after positions or hp change and before the move and
			// attack checks, which read attributes and links from the tiles.
			GameHandler.data.ReleaseAllTileInfo();

			for(int cnt = 0 ; cnt < GameHandler.data.blueTeamCreatures.Count ; ++cnt)
			{
				// A dead creature's anchor is written Empty with no link. Blue creatures are
				// always written as a single Creature tile, with no big boss case.
				if(0 == GameHandler.data.blueTeamCreatures[cnt].GetCreatureHp())
				{
					GameHandler.data.SetTileInfo(GameHandler.data.blueTeamCreatures[cnt].GetCreatureGameData().tileIndexArray[0], TileAttr.Empty, null);
				}
				else
				{
					GameHandler.data.SetTileInfo(GameHandler.data.blueTeamCreatures[cnt].GetCreatureGameData().tileIndexArray[0], TileAttr.Creature, GameHandler.data.blueTeamCreatures[cnt]);
				}
			}
			
			
			// Red runs after blue, so a red write to a tile a blue creature also holds replaces
			// the blue entry.
			for(int cnt = 0 ; cnt < GameHandler.data.redTeamCreatures.Count ; ++cnt)
			{
				if(0 == GameHandler.data.redTeamCreatures[cnt].GetCreatureHp())
				{
					GameHandler.data.SetTileInfo(GameHandler.data.redTeamCreatures[cnt].GetCreatureGameData().tileIndexArray[0], TileAttr.Empty, null);
				}
				else
				{
					if(true == GameHandler.data.redTeamCreatures[cnt].IsBigBoss())
					{
						for(int subCnt = 0 ; subCnt < 4 ; ++subCnt)
						{
							// A living red big boss writes all four cells as BigBoss, each linked
							// to the same creature, so neighbor lookups from any side of the block
							// find it.
							GameHandler.data.SetTileInfo(GameHandler.data.redTeamCreatures[cnt].GetCreatureGameData().tileIndexArray[subCnt], TileAttr.BigBoss, GameHandler.data.redTeamCreatures[cnt]);
						}
					}
					else
					{
						GameHandler.data.SetTileInfo(GameHandler.data.redTeamCreatures[cnt].GetCreatureGameData().tileIndexArray[0], TileAttr.Creature, GameHandler.data.redTeamCreatures[cnt]);
					}
				}
			}
		}
		#endregion
	}
}

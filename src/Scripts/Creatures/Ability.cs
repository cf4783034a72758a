using UnityEngine;
using System.Collections.Generic;

namespace Creatures
{
    /// <summary>
    /// 중복되는 어빌리티 데이터를 가진 클래스.
    /// 어빌리티 테이블 강화단계가 높아지면 낮은 단계의 타입은 null처리하고, 가지고 있는 항목수만 증가시킨다.
    /// </summary>
    public class OverlappedAbility
    {
        /// <summary>
        /// There is one group per ability ID, and each entry is one source (creature or item) of
        /// that ability at some grade. state starts as Enable and goes back to that whenever
        /// Ability.AddAbility rebuilds the groups.
        /// </summary>
        TableAbilityData           _tableabilityData;
        AbilityState               _state = AbilityState.Enable;  // 장착된 어빌리티의 기본상태는 적용중.
        List<AbilityData>          _abilityList = new List<AbilityData>();
        int                        _overlappedTableIndex = -1;


        // 결합된 어빌리티를 구성할 어빌리티를 초기화하며 생성자 설정
        // tableIndex : 테이블에서 읽은 해당 크리처의 어빌리티 구조체 인덱스
        public OverlappedAbility( int tableIndex )
        {
            AbilityData abilityData = new AbilityData( tableIndex );
            _abilityList.Add( abilityData );
        }

        public AbilityState state
        {
            get { return _state; }
            set { _state = value; }
        }

        public int overlappedTableIndex
        {
            get { return _overlappedTableIndex; }
        }

        public TableAbilityData tableabilityData
        {
            get { return _tableabilityData; }
        }
        
        // 같은 종류의 어빌리티 등급만 다르게 중복해서 가질 수 있도록 어빌리티를 추가한다.
        public void AddSameAbility( int tableIndex )
        {
            AbilityData abilityData = new AbilityData( tableIndex );
            _abilityList.Add( abilityData );

        }

        // 최대 등급 어빌리티 테이블 인덱스를 갱신하여 가지고있다.
        public void Overlap()
        {
            // Picks the entry with the highest grade as the base, then promotes it once per extra
            // copy. Because the comparison is <=, a later entry of equal grade replaces an earlier
            // one, and entries graded below D are never picked. If every entry is below D, the
            // method returns with _overlappedTableIndex and _tableabilityData left untouched.
            GradeType curGrade = GradeType.None;
            GradeType minGrade = GradeType.D; // 낮은 등급 받들어 모셔!
            int       maxStageAbilityTableIndex = -1;

            for( int i = 0; i < _abilityList.Count; ++i )
            {
                curGrade = TableAbility.GetAbilityGradeType( _abilityList[i].abilityTableIndex );
                if( (int)minGrade <= (int)curGrade ) // 낮은 등급 받들어 모셔!
                {
                    minGrade = curGrade;
                    maxStageAbilityTableIndex = _abilityList[i].abilityTableIndex;
                }
            }

            if( maxStageAbilityTableIndex == -1 )
                return;


            _overlappedTableIndex = maxStageAbilityTableIndex;

            int targetAbilityTableIndex = maxStageAbilityTableIndex;

            // 어빌리티가 최고 진화단계까지 진화할 수 있으므로 (_tableabilityList.Count - 1)번 만큼
            // 다음등급으로 진화해 보았을 때 진화가 가능하다면 최고 등급의 테이블 인덱스를 등록하고,
            // 진화가 불가능 한 것 이라면 과감히 break 한다.
            for( int i = 0; i < _abilityList.Count - 1; ++i )
            {
                targetAbilityTableIndex = TableAbility.GetNextGradeType( targetAbilityTableIndex );

                // 다음 등급 어빌리티가 스킬가치를 맞고있다면 가치 변경
                if( 0 < targetAbilityTableIndex )
                {
                    _overlappedTableIndex = targetAbilityTableIndex;
                }
                else
                {
                    break;
                }
            }

            // Data is loaded only for a positive index. Otherwise tableabilityData stays null, and
            // every query below skips this group or returns 0.
            if( 0 < _overlappedTableIndex )
            {
                _tableabilityData = TableAbility.GetData( _overlappedTableIndex );
            }

        }

        // 매개변수로 주어진 어빌리티 타입값에 현재 중복된 어빌리티의 값을 리턴한다.
        // 특정 어빌리티가 현재 적용되고 있는지가 실시간으로 반영될 수 있다.
        public float GetOverlappedAbilityValue( AbilityType type
                                                , RaceType targetRaceType
                                                , ElementalType targetElemental)
        {
            // This returns the value of the single promoted table row, not a sum over the copies.
            // Copies only count through the promotion in Overlap(). A None race or element skips
            // that filter.
            if( _tableabilityData == null )
                return 0.0f;

            if( _tableabilityData.ability != type )
                return 0.0f;

            if( targetRaceType != RaceType.None && _tableabilityData.targetRace != targetRaceType )
                return 0.0f;

            if( targetElemental != ElementalType.None && _tableabilityData.targetElemental != targetElemental )
                return 0.0f;

            float resultValue = 0.0f;

            // 실제로 어빌리티의 종류에 따라 다른 값을 적용하게 하기 위해
            // 공용함수에서 수식을 바귀게 만들어줌.
            // 어빌리티의 순서대로 만들어진 enum과 수식을 참조한다.
            switch( _tableabilityData.ability )
            {
                // 증가량
                case AbilityType.AtkValue:
                case AbilityType.DefValue:
                case AbilityType.HpValue:
                case AbilityType.HotValue:
                case AbilityType.DamageValue:
                    resultValue += _tableabilityData.baseValue;
                break;
                // 증가 비율
                case AbilityType.Evasion:
                case AbilityType.Fighter:
                case AbilityType.RecoveryIncrease:
                case AbilityType.HotRatio:
                case AbilityType.Revive:
                case AbilityType.AtkRatio:
                case AbilityType.DefRatio:
                case AbilityType.HpRatio:
                case AbilityType.CriticalRatio:
                case AbilityType.DamageReduce:
                case AbilityType.ReduceByRace:
                case AbilityType.WeakPointCounter:
                case AbilityType.WeakPointPierce:
                case AbilityType.ReduceByElemental:
                    resultValue += _tableabilityData.baseRatio;
                break;

                // 증가 배수
                case AbilityType.Counter:
                case AbilityType.Pierce:
                case AbilityType.AtkMulti:
                case AbilityType.DefMulti:
                case AbilityType.HpMulti:
                case AbilityType.IncreaseDamageByRace:
                case AbilityType.IncreaseDamageByElemental:
                    resultValue += _tableabilityData.baseMulti;
                break;
            }

            return resultValue;
        }

        // 같은 종류의 어빌리티의 개수가 1개 이상인지를 구분해준다.
        public bool IsOverlapped()
        {
            // This is true only when two or more sources share this ability ID.
            return (_abilityList.Count > 1) ? true : false;
        }

    }//class


    /// <summary>
    /// 몬스터 데이타
    /// </summary>
    public class Ability
    {
        /// <summary>
        /// Groups are keyed by TableAbility.GetID, so different grades of one ability land in the
        /// same group. Every loop below walks Values in enumeration order, and the saved state list
        /// uses that order as the position of each group.
        /// </summary>
        Dictionary< int, OverlappedAbility > _dicAbility = new Dictionary< int, OverlappedAbility >();

        public Dictionary< int, OverlappedAbility > dicAbility
        {
            get{ return _dicAbility; }
        }

        public Ability() { }
        public void AddAbility( CreatureData creaturedata )
        {
            // This rebuilds everything from scratch. Existing groups and their Enable/Disable
            // states are discarded, so saved states have to be restored after this call.
            _dicAbility.Clear();

            // 사용자 몬스터 본연의 어빌리티
            TableCreatureData data = TableCreature.GetData( creaturedata.tableIndex );
            for( int i = 0; i < data.abilityList.Count; ++i )
            {
                int tableAbilityIndex = TableCreature.GetAbilityByOrder( creaturedata.tableIndex, i );
                // Creature abilities with a non-positive index are skipped. Item abilities below
                // are added whenever abilityData is non-null.
                if( 0 < tableAbilityIndex )
                {
                    AddData( tableAbilityIndex );
                }
            }


            // 사용자가 장착한 아이템이 가진 어빌리티 추가
            for( int i = 0; i < creaturedata.itemDataList.Count; ++i )
            {
                if( creaturedata.itemDataList[i].abilityData != null )
                {
                    AddData( creaturedata.itemDataList[i].abilityData.abilityTableIndex );
                }
            }

            // 모두 끝나고 나서 중복된 어빌리티의 최대 가치를 user, monster 별로 갱신 -> 다 몰아서 계산해도 될 것 등은데..
            foreach( OverlappedAbility item in _dicAbility.Values )
            {
                if( item == null ) continue;
                item.Overlap();
            }

        }

        // 가각의 어빌리티가 중복되어서 최대값으로 등록된 테이블을 리턴한다.
        public TableAbilityData GetOverlappedAbilityData( AbilityType type, RaceType racetype = RaceType.None )
        {
            // This returns the first matching group. A common ability (targetRace None) matches
            // any racetype, and with the default racetype None only common abilities match.
            foreach( OverlappedAbility item in _dicAbility.Values )
            {
                if( item == null )
                    continue;

                if( item.tableabilityData == null )
                    continue;

                if( item.tableabilityData.ability != type ) // 같은 어빌리티 타입
                    continue;
                
                // target race 가 None 일 경우에는
                if( item.tableabilityData.targetRace == RaceType.None ) // 현재 어빌리티가 공용 어빌리티라면..
                {
                    return item.tableabilityData;
                }
                else
                {
                    if( item.tableabilityData.targetRace == racetype ) // 공격하고자 하는 종족과 현재 어빌리티 지정 종족이 같다면..
                    {
                        return item.tableabilityData;
                    }
                }
                
            }
            return null;
        }

        /// <summary>
        /// 중족별로 중복되지 않은 어빌리티들의 총 합을 구해 리턴
        /// </summary>
        public float GetAbilityValue( AbilityType abilitytype, RaceType targetRacetype, ElementalType targetElemental )
        {
            float resultValue = 0.0f;

            // This sums across different ability IDs of the same type, while the copies within one
            // ID are already folded into a single value.
            foreach( OverlappedAbility item in _dicAbility.Values )
            {
                if( item == null )
                    continue;

                if( item.tableabilityData == null )
                    continue;

                if( item.tableabilityData.ability != abilitytype ) // 같은 어빌리티 타입
                    continue;

                if( targetRacetype != RaceType.None && item.tableabilityData.targetRace != targetRacetype )
                    continue;

                if( targetElemental != ElementalType.None && item.tableabilityData.targetElemental != targetElemental )
                    continue;

                // 중복 어빌리티의 경우에는, AddData() 에서 어빌리티 종류별로 OverlappedAbility 객체를 생성해서 리스트에 끼워넣고
                // 거기서 GetOverlappedAbilityValue() 에서 최대 값을 계산하도록 되어있음.

                resultValue += item.GetOverlappedAbilityValue( abilitytype, targetRacetype, targetElemental );
            }
            return resultValue;
        }


        // 장착되어 착용하고 있는 모든 어빌리티의 값을 적용하도록  설정함.
        public void SetEnableAllAbility( CreatureActivatior creatureact )
        {
            foreach( OverlappedAbility item in _dicAbility.Values )
            {
                if( item == null ) continue;
                item.state = AbilityState.Enable;
            }
        }



        // 장착되어 착용하고 있는 특정 어빌리티의 값을 적용/비적용 하도록 설정함
        public void SetEnableAbility( CreatureActivatior creatureact, AbilityType type, bool isEnable )
        {
            // This switches every group of this type across all IDs. Groups without loaded data
            // are left as they are.
            foreach( OverlappedAbility item in _dicAbility.Values )
            {
                if( item == null ) continue;
                if( item.tableabilityData == null ) continue;

                if( type != item.tableabilityData.ability )
                    continue;

                if( isEnable )
                {
                    item.state = AbilityState.Enable;
                }
                else
                {
                    item.state = AbilityState.Disable;
                }

            }
        }

        // 어빌리티 종류를 입력하면
        // 장착되어 착용하고 있는 어빌리티에서 해당 어빌리티를 작동하고 있는지 여부 확인.
        // 오로지 장착되어 착용되고있는 어빌리티 중에서만 작동하고 있는지를 판단함.
        // 거기에 중복 어빌리티 체크여부도 있으니, 중복 어빌리티를 제외하고서라도 작동중인 어빌리티가 있는지를 판단함.
        public bool HasAndEnableAbility( AbilityType type )
        {
            // A single enabled group of this type is enough. Groups without loaded data never
            // count.
            foreach( OverlappedAbility item in _dicAbility.Values )
            {
                if( item == null ) continue;
                if( item.tableabilityData == null ) continue;

                if( type != item.tableabilityData.ability )
                    continue;

                if( item.state == AbilityState.Enable )
                    return true;
            }

            return false;
        }



        public void DisableFighterAbility_ToGauge( CreatureActivatior creatureact )
        {
            // 이제 full체력 생각할 필요 없이 그냥 현재 데이터에 기반하여.. 마지막으로 몬스터 hp 게이지 갱신
            creatureact.UpdateHPGaugeMaxHP();
        }


        // 게임플레이중 특정 크리처의 어빌리티들의 상태를 저장하고 불러오기 위한 코드들!
        // 어빌리티 리스트 순서대로 상태 값을 얻어내서 리스트에 집어 넣는다.
        public void GetAbilityStateList( ref List< AbilityState > abilitystateList )
        {
            // The list gets one entry per non-null group in enumeration order, including groups
            // without loaded data.
            abilitystateList.Clear();
            foreach( OverlappedAbility item in _dicAbility.Values )
            {
                if( item == null ) continue;
                abilitystateList.Add( item.state );
            }
        }
        
        // 어빌리티 리스트 순서대로 상태 값을 크리처 오브젝트에 집어 넣는다.
        // 상태가 활성상태인 것만.. 적용
        public void SetAbilityStateList( CreatureActivatior creature, List< AbilityState > abilitystateList )
        {
            // nState advances only for groups with loaded data, so list position N maps to the Nth
            // such group in enumeration order. Once the list runs out, the remaining groups keep
            // their current state, and an empty list changes nothing.
            int nState = 0;
            foreach( OverlappedAbility item in _dicAbility.Values )
            {
                if( item == null ) continue;

                if( item.tableabilityData == null ) continue;

                if( nState >= abilitystateList.Count )
                    break;

                item.state = abilitystateList[nState];

                // The icon follows the restored state both ways, so a disabled group also turns
                // its icon off.
                if( item.state == AbilityState.Enable )
                {
                    // 게이지에 붙어있는 아이콘 Enable 시킴
                    creature.GetAbilityIcon().SetAbilityIconState( item.tableabilityData.ability, true );
                }
                else
                {
                    creature.GetAbilityIcon().SetAbilityIconState( item.tableabilityData.ability, false ); // 무조건 일단 Off해놓고, On처리 할 것만 On처리
                }

                ++nState;

                if( nState >= abilitystateList.Count )
                    break;

            }//foreach
        }


        // 어짜피 static 아니면, 멤버 값을 사용못하니 포함시킴.
        private void AddData( int tableIndex )
        {
            // The first source of an ID creates the group. Later sources with the same ID are
            // appended for Overlap() to count.
            int id = TableAbility.GetID( tableIndex );

            OverlappedAbility overlappedAbility = null;
            _dicAbility.TryGetValue( id, out overlappedAbility );

            if( overlappedAbility == null )
            {
                overlappedAbility = new OverlappedAbility( tableIndex );
                _dicAbility.Add( id, overlappedAbility );
            }
            else
            {
                // 기존 overlappedAbility에 같은 ID를 가진 어빌리티만 추가함.
                overlappedAbility.AddSameAbility( tableIndex );
            }
        
        }
    }

}//namespace

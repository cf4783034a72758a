using UnityEngine;



namespace Creatures
{
    /// <summary>
    /// 몬스터 어빌리티 데이터
    /// </summary>
    public class AbilityData
    {
        AbilityType         _abilityType = AbilityType.AtkValue;
        AbilityStatusType   _abilityStatusType = AbilityStatusType.None;
        RaceType            _raceType   = RaceType.Phantom;
        GradeType           _gradeType  = GradeType.D;

        int                 _itemTableIndex = -1;
        int                 _abilityTableIndex = -1; // 어빌리티 테이블 인덱스

        public AbilityData( int abilityTableIndex )
        {
            Refresh( abilityTableIndex );
        }

        //유저가보유한 어빌리티의 타입
        public AbilityType abilityType
        {
            get { return _abilityType; }
        }

        //유저가 보유한 어빌리티의 상태타입
        public AbilityStatusType abilityStatusType
        {
            get { return _abilityStatusType; }
        }

        //유저가보유한 어빌리티의 타켓레이스타입
        public RaceType raceType
        {
            get { return _raceType; }
        }

        //어빌리티의 등급
        public GradeType gradeType
        {
            get { return _gradeType; }
        }

        public int abilityTableIndex
        {
            get { return _abilityTableIndex; }
        }


        //테이블이 다시 로드되는경우에 어빌리티 정보를 새로고침함
        public void Refresh( int abilityTableIndex )
        {
            _abilityTableIndex = abilityTableIndex;
            _abilityType = TableAbility.GetAbility( _abilityTableIndex );
            _abilityStatusType = TableAbility.GetAbilityStatus( _abilityTableIndex );
            _raceType    = TableAbility.GetTargetRace( _abilityTableIndex );
            _gradeType   = TableAbility.GetAbilityGradeType( _abilityTableIndex );
        }


        /// <summary>
        /// 매개변수로 주어진 어빌리티 타입값에 현재 어빌리티의 값을 리턴한다.
        /// 매개변수가 전체를 포함하는 모든 어빌리티의 합을 구하고,
        /// 매개변수로 특정 어빌리티를 지정하는 경우 해당 어빌리티만을 합하여 계산해 리턴한다.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public float GetAbilityValue( AbilityType type )
        {
            // 어빌리티 종류에 상관없이 무조건 합하는 경우가 아니라면
            // 타입이 다른경우 합하지 않는다.
            if( type != AbilityType.None && _abilityType != type )
                return 0.0f;

            float resultValue = 0.0f;

            // 실제로 어빌리티의 종류에 따라 다른 값을 적용하게 하기 위해
            // 공용함수에서 수식을 바귀게 만들어줌.
            // 어빌리티의 순서대로 만들어진 enum과 수식을 참조한다.
            switch( _abilityType )
            {
                // 증가량
                case AbilityType.AtkValue:
                case AbilityType.DefValue:
                case AbilityType.HpValue:
                case AbilityType.HotValue:
                case AbilityType.DamageValue:
                    resultValue += TableAbility.GetBaseValue( _abilityTableIndex );
                break;
                // 증가 비율
                case AbilityType.Evasion:
                case AbilityType.Fighter:
                case AbilityType.Pierce:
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
                    resultValue += TableAbility.GetBaseRatio( _abilityTableIndex );
                break;

                // 증가 배수
                case AbilityType.Counter:
                case AbilityType.AtkMulti:
                case AbilityType.DefMulti:
                case AbilityType.HpMulti:
                case AbilityType.IncreaseDamageByRace:
                case AbilityType.IncreaseDamageByElemental:
                    resultValue += TableAbility.GetBaseMulti( _abilityTableIndex );
                break;

            }//switch( _abilityType )

            return resultValue;
        }


        // 나중에 어빌리티 리스트 닫아서 보여주는 팝업창에 표시시키기 위해 추가된 함수
        public string GetName()
        {
            return TableAbility.GetName( _abilityTableIndex );
        }

    }
}

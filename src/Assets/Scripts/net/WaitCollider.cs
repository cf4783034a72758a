using System.Collections.Generic;
using UnityEngine;

namespace Creatures
{
    /// <summary>
    /// 서버 응답을 기다리는 동안 화면 입력을 막는 충돌체.
    /// 켜져 있는 동안(gameObject.activeSelf) 기다리는 중이다. (BackButtonController 가 본다)
    /// </summary>
    public class WaitCollider : MonoSingleton<WaitCollider>
    {
        // 처음 만들어질 때는 기다리는 중이 아니다 (Open 이 켠다)
        void Awake()
        {
            gameObject.SetActive(false);
        }

        public static void Open()
        {
            MonoSingleton<WaitCollider>.instance.gameObject.SetActive(true);
        }

        public static void Close()
        {
            MonoSingleton<WaitCollider>.instance.gameObject.SetActive(false);
        }

        static readonly HashSet<int> _openKeys = new HashSet<int>();

        // 열쇠를 걸고 막는다 (결제처럼 서버 밖의 답을 기다릴 때) : 건 열쇠가 모두 풀려야 걷힌다
        public static void Open(int key)
        {
            _openKeys.Add(key);
            Open();
        }

        public static void Close(int key)
        {
            if (_openKeys.Remove(key) && _openKeys.Count == 0)
            {
                Close();
            }
        }
    }
}

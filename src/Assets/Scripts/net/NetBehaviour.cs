/*
 * Gives derived behaviours one-line helpers for sending requests to the login, game, chat and
 * arena servers. Each helper forwards the command, request and callback to that server's handler
 * singleton, always with true and EncryptionMode.kNone, so callers cannot choose those values.
 */
using NorreNor;
using UnityEngine;

namespace Creatures
{   
	public class NetBehaviour : MonoBehaviour
	{
		
		#region Send
        protected void SendLoginServer( creatures.C2S_Command rmi, creatures.Request rq, ResponseDelegate callBack, bool isCollider = false )
        {
			NetSingleton<LoginNetHandlder_Clone>.instance.Send(rmi, rq, callBack, true, NorreNor.EncryptionMode.kNone);
		}
        /// <summary>
        /// Only this helper defaults the callback to null, so game requests can be sent without
        /// one.
        /// </summary>
        protected void SendGameServer( creatures.C2S_Command rmi, creatures.Request rq, ResponseDelegate callBack = null, bool isCollider = false )
        {
			NetSingleton<GameNetHandler_Clone>.instance.Send(rmi, rq, callBack, true, NorreNor.EncryptionMode.kNone);
		}
        protected void SendChattingServer( creatures.C2S_Command rmi, creatures.Request rq, ResponseDelegate callBack, bool isCollider = false )
        {
            NetSingleton<ChatNetHandler_Clone>.instance.Send(rmi, rq, callBack, true, NorreNor.EncryptionMode.kNone);
        }
        protected void SendArenaServer(creatures.C2S_Command rmi, creatures.Request rq, ResponseDelegate callBack, bool isCollider = false)
        {
            NetSingleton<ArenaNetHandler_Clone>.instance.Send(rmi, rq, callBack, true, NorreNor.EncryptionMode.kNone);
        }
        #endregion
	}
}

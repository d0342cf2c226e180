/*
 * Start command bound in PlayerContext; Execute is empty.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Player
{
    public class PlayerStartCommand : CommandBase
    {
        public override void Execute()
        {

        }
    }
}

/*
 * Start command for the NewerRedCoin module; Execute is empty, so running it has no effect.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinStartCommand : CommandBase
    {
        public override void Execute()
        {

        }
    }
}

/*
 * Common base for UI commands; it adds nothing to the members CommandBase injects.
 */
using UnityEngine;
using com.bribevex.Common;
using strange.extensions.command.impl;
using com.bribevex.Context;

namespace com.bribevex.Context.UI
{
    public abstract class UIBaseCommand : CommandBase
    {
    }
}

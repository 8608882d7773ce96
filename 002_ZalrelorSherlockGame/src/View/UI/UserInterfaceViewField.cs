/*
 * Serializable wrapper that lets a UserInterfaceView be referenced and read as IUserInterfaceView.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI
{
    [Serializable]
    public class UserInterfaceViewField
        : SerializableField<UserInterfaceView, IUserInterfaceView>
    {
    }
}

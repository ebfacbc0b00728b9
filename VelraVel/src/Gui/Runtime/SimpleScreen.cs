/*
 * Concrete screen that uses BaseScreen unchanged and adds no members.
 */
using UnityEngine;
using UnityEngine.UI;

namespace VelraVel.Gui.Runtime
{
    public class SimpleScreen : BaseScreen
    {

    }
}

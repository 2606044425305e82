/*
 * Empty singleton component used as the host that runs the splash window's caption coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Application;
namespace Game.View
{
    public class SplashWindowCtrl : SingletonMono<SplashWindowCtrl>
    {
       
    }
}

/*
 * Empty singleton MonoBehaviour that GameWindow uses to host its coroutines.
 */
using UnityEngine;

public class GameWindowCtrl : SingletonMono<GameWindowCtrl>
{
 
}

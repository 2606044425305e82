/// <summary>
/// The speed-up trail, following its fighter like any other effect.
/// </summary>
public class RunEffectCtrl : EffectMoveCtrl
{
}

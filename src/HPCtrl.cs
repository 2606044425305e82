/*
 * Floating HP bar for one entity. Init caches named child UI elements and the max HP, ShowHp
 * redraws the fill, text, level and double-kill width, and LateUpdate keeps the bar above its
 * owner while sliding a recover effect along the fill edge. A trailing damage image catches up to
 * the real fill after a short delay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class HPCtrl : MonoBehaviour
{
    public Transform owner { get; private set; }
    private PlayerBase playerBase;
    private Image hpImage;
    /// <summary>
    /// Read once in Init from playerData.maxHP; a later change shows only after Init runs again.
    /// </summary>
    private float maxHp;
    private bool isDemage = true;
    private float height = 4.5f;
    private Text HPText;
    private Text LevelText;
    private Transform leftTransform;
    private GameObject effect;
    private Image HPDemage;
    private Vector2 size;
    private RectTransform DoubleKillProgress;
    private Vector3 effPos;
    private Vector3 pos;
    private Vector3 currentPos;
    public void Init(Transform owner, PlayerBase playerBase)
    {
        this.owner = owner;
        this.playerBase = playerBase;
        Helper.TransformHelper.FindChildByName(transform, "NickName").GetComponent<Text>().text = playerBase.playerData.playerName;
        hpImage = Helper.TransformHelper.FindChildByName(transform, "HPFill").GetComponent<Image>();
        HPText = Helper.TransformHelper.FindChildByName(transform, "HPText").GetComponent<Text>();
        LevelText = Helper.TransformHelper.FindChildByName(transform, "LevelText").GetComponent<Text>();
        leftTransform = Helper.TransformHelper.FindChildByName(transform, "Left");
        HPDemage = Helper.TransformHelper.FindChildByName(transform, "HPDemage").GetComponent<Image>();
        maxHp = playerBase.playerData.maxHP;
        DoubleKillProgress = Helper.TransformHelper.FindChildByName(transform, "DoubleKillProgress") as RectTransform;

        // Created only on the first Init, blue for a Friend-tagged owner and red otherwise; later
        // Inits just reparent it and reset the trailing bar to full.
        if (effect == null)
        {
            if (owner.gameObject.tag == "Friend")
            {
                 effect = Instantiate<GameObject>(MonoSingleton<ModuleManager>.Instance.resManager.LoadEffect("HPrecoverblue"));
            }
            else
            {
                effect = Instantiate<GameObject>(MonoSingleton<ModuleManager>.Instance.resManager.LoadEffect("HPrecoverred"));
            }
        }
        effect.transform.SetParent(leftTransform,false);
        effect.transform.localPosition = Vector3.zero;
        HPDemage.fillAmount = 1;
        ShowHp();
    }

    public void ShowHp()
    {
        hpImage.fillAmount = playerBase.playerData.hp / maxHp;
        if (isDemage)
        {
            isDemage = false;
            // Only one catch-up is pending at a time; 300 later it tweens the trailing bar over
            // 0.3 s to the fill as it is then, so hits within that window merge into one drop.
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
            {
                isDemage = true;
                HPDemage.DOFillAmount(hpImage.fillAmount, 0.3f);
            },300);
        }
        // hp is truncated, so 74.6 of 100 shows as "74/100".
        HPText.text = string.Format("{0}/{1}",(int)playerBase.playerData.hp,maxHp);
        LevelText.text = playerBase.playerData.level.ToString();
        ShowDoubleKill();
    }

    public void ShowDoubleKill()
    {
        // Width is 10 plus 31 per double kill, capped at 164: 3 gives 103, while 5 would give 165
        // and is clamped.
        size = new Vector2(10 + playerBase.playerData.doubleKill * 31,18);
        if(size.x >= 164)
        {
            size.x = 164;
        }
        DoubleKillProgress.sizeDelta = size;
    }

    private void LateUpdate()
    {
        pos = owner.position + Vector3.up * height * owner.transform.localScale.y;
        pos.x += 0.7f;
        transform.position = pos;
        if (effect != null)
        {
            effPos = effect.transform.localPosition;
            // Fill 0.5 puts the effect at local x 85 along the bar; above 0.99 it is hidden.
            effPos.x = hpImage.fillAmount * 170f;
            effect.transform.localPosition = effPos;
            if (hpImage.fillAmount > 0.99f)
            {
                effect.gameObject.SetActive(false);

            }
            else
            {
                effect.gameObject.SetActive(true);
            }
        }
    }

    public Vector3 GetCurrentHpPos()
    {
        currentPos = leftTransform.position;
        // Uses hp directly rather than the displayed fill: half HP gives 1.7 right of the Left
        // anchor, 0.5 below it.
        currentPos.x += playerBase.playerData.hp / maxHp * 3.4f;
        currentPos.y -= 0.5f;
        return currentPos;
    }
}

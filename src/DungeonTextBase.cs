/*
 * Base for the dungeon's floating text labels, with helpers for moving, positioning, setting and
 * toggling the TextMeshPro text. Subclasses must call InitGetComponent before SetText, SetEnabled
 * or IsEnabled, because Text_text stays null until then.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using Cysharp.Threading.Tasks;

public class DungeonTextBase : MonoBehaviour
{
    protected TextMeshProUGUI Text_text;

    protected void InitGetComponent()
    {
        Text_text = GetComponent<TextMeshProUGUI>();
    }

    public async UniTask MoveTextY(float endPos, float animTime)
    {
        // The move runs linearly in local space, and its tween is linked to this GameObject.
        await transform.DOLocalMoveY(endPos, animTime)
            .SetEase(Ease.Linear).SetLink(gameObject);
    }

    public void SetPosition(Vector2 position)
    {
        transform.localPosition = position;
    }

    public void SetText(string text)
    {
        Text_text.text = text;
    }

    public void SetEnabled(bool enabled)
    {
        Text_text.enabled = enabled;
    }

    protected bool IsEnabled()
    {
        return Text_text.enabled;
    }
}

/*
 * Fades a sprite by tweening the alpha of its renderer's material, or sets that alpha directly
 * while keeping the RGB values.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using DG.Tweening;

public class Transition : MonoBehaviour
{
    private Material material;

    private void Awake()
    {
        // Awake must run before either method. Renderer.material gives this renderer its own
        // material instance, so fades do not affect other sprites.
        material = GetComponent<SpriteRenderer>().material;
    }

    public async UniTask StartTransition(float endAlpha, float animTime)
    {
        await material.DOFade(endAlpha, animTime).SetLink(gameObject).AsyncWaitForCompletion();
    }

    public void SetAlpha(float alpha)
    {
        var color = new Color(
            material.color.r, 
            material.color.g, 
            material.color.b, 
            alpha);
        material.SetColor("_Color", color);
    }
}

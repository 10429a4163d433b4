/*
 * Swaps this object's Image sprite for the serialized one only when costume number 1 is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class SisterCharaImageChange : MonoBehaviour
{
	private Image image;

	[SerializeField]
	private Sprite sprite;

	private void Start()
	{
		if (SingletonMonoBehaviour<DLCManager>.Instance.CaroCostumeNo == 1)
		{
			image = GetComponent<Image>();
			image.sprite = sprite;
		}
	}
}

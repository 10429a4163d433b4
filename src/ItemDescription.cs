/*
 * Renders the tooltip panel for an item: localized labels followed by the item's name, rarity,
 * description, price, attribute and stats, on a background chosen by attribute. The labels are
 * translated once at Start. The panel fades out whenever the game state list contains the
 * item-dragging state.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class ItemDescription : MonoBehaviour
{
	[SerializeField]
	private GameManager gameManager;

	[SerializeField]
	private List<Sprite> backgroundSprites;

	[SerializeField]
	private Image Image_Background;

	[SerializeField]
	private TextMeshProUGUI Text_Description;

	/// <summary>
	/// Cached label words. Until Start runs they are null, which string concatenation treats as
	/// empty, so labels would be missing.
	/// </summary>
	private string nameWord;

	private string rarityWord;

	private string descriptionWord;

	private string priceWord;

	private string attributeWord;

	private string attackWord;

	private string defenseWord;

	private string speedWord;

	private string numberOfRemainingUsesWord;

	public CanvasGroup canvasGroup { get; private set; }

	private void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();
		// ObserveCountChanged(false) skips the current count and reacts only to later adds and
		// removes. The check then fades the panel out whenever at least one dragging state is
		// present, so it does not cover a dragged item.
		gameManager.RPCGameStates.ObserveCountChanged(false).Subscribe(_ =>
		{
			if (gameManager.RPCGameStates.Where(b => b == Constants.CGameState.DragingItem).Count() != 0)
			{
				canvasGroup.FadeOut(0.2f);
			}
		}).AddTo(gameObject);
	}

	private void Start()
	{
		// The language is read once here, so a later language change does not relabel this panel.
		nameWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Name);
		rarityWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Rarity);
		descriptionWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Description);
		priceWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Price);
		attributeWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Attribute);
		attackWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Attack);
		defenseWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Defense);
		speedWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.Speed);
		numberOfRemainingUsesWord = SingletonMonoBehaviour<TranslationController>.Instance.GetTranslationUICommonWord(SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value, Translation.UICommonWordsKey.NumberOfRemainingUses);
	}

	public void SetDescription(Item item)
	{
		string text = "";
		text = text + nameWord + ": " + item.ItemName + "\n";
		text = text + rarityWord + ": " + item.cRarity.ToString() + "\n";
		text = text + descriptionWord + ": " + item.Description + "\n\n";
		text += $"{priceWord}: {item.salePrice} G\n";
		text = text + attributeWord + ": " + EnumUtils.AttributeToStr(item.cAttribute) + "\n";
		// HP has no translated label and is always written as "HP".
		text += $"HP: {item.hp}\n";
		text += $"{attackWord}: {item.attack}\n";
		text += $"{defenseWord}: {item.defense}\n";
		text += $"{speedWord}: {item.speed}\n";
		text += $"{numberOfRemainingUsesWord}: {item.availableCount}\n";
		Text_Description.text = text;
		// Setting the background after the text means an attribute outside the sprite list throws
		// only after the text is already replaced.
		Image_Background.sprite = backgroundSprites[(int)item.cAttribute];
	}
}

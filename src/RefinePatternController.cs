/*
 * Builds the alchemy pattern list at Start. It adds one row per recipe from the alchemy CSV and
 * fills in the recipe's two input items from the item CSV. Recipes already in the refined-patterns
 * collection get their result shown, and a subscription does the same for each pattern added
 * later. The header counts refined patterns against all recipes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UniRx;
using System;

public class RefinePatternController : MonoBehaviour
{
    [SerializeField]
    private RefinedPatternsManager refinedPatternsManager;

    [SerializeField]
    private GameObject refinePatternRowPrefab;

    [SerializeField]
    private Transform Transform_scrollViewContent;

    [SerializeField]
    private TextMeshProUGUI Text_HeaderLabel;

    private List<RefinePatternRow> refinePatternRows = new List<RefinePatternRow>();

    private void Start()
    {
        var itemList = LoadCSVUtils.LoadItemList();

        LoadCSVUtils.LoadAlchemyList().ForEach(alchemy =>
        {
            var instance = Instantiate(refinePatternRowPrefab)
                .GetComponent<RefinePatternRow>();

            this.refinePatternRows.Add(instance);

            instance.SetAlchemy(alchemy);

            instance.SetNumber(alchemy.id);
            
            // FirstOrDefault yields null when no item has this id, and SetItem01 reads from the
            // item, so each recipe's item ids must exist in the item list.
            instance.SetItem01(
                itemList
                    .Where((a) => a.id == alchemy.aItemId)
                    .FirstOrDefault()
            );

            instance.SetItem02(
                itemList
                    .Where((a) => a.id == alchemy.bItemId)
                    .FirstOrDefault()
            );

            // Passing false keeps the prefab's local layout instead of its world position under
            // the scroll content.
            instance.transform.SetParent(Transform_scrollViewContent, false);
        });

        // Subscribed before the existing entries are walked; ObserveAdd reports only additions
        // made after this point, so both paths are needed.
        refinedPatternsManager
            .RPRefinedPatterns
            .ObserveAdd()
            .Subscribe(patterns =>
            {
                var refinedItem = SingletonMonoBehaviour<AlchemyChecker>
                    .Instance
                    .GetRefineItem(patterns.Value.aItemId, patterns.Value.bItemId);

                // Matches on both input ids and the result id, so the same input pair with another
                // result would target a different row.
                this.refinePatternRows
                    .Where(a =>
                        a.Alchemy.aItemId == patterns.Value.aItemId &&
                        a.Alchemy.bItemId == patterns.Value.bItemId &&
                        a.Alchemy.alchemizedItemId == patterns.Value.alchemizedItemId
                    ).FirstOrDefault()
                    .SetRefinedItem(refinedItem);

                this.HandleUpdateCount();
            });

        refinedPatternsManager
            .RPRefinedPatterns
            .ToList()
            .ForEach(patterns =>
            {
                var refinedItem = SingletonMonoBehaviour<AlchemyChecker>
                    .Instance
                    .GetRefineItem(patterns.aItemId, patterns.bItemId);

                this.refinePatternRows
                    .Where(a =>
                        a.Alchemy.aItemId == patterns.aItemId &&
                        a.Alchemy.bItemId == patterns.bItemId &&
                        a.Alchemy.alchemizedItemId == patterns.alchemizedItemId
                    ).FirstOrDefault()
                    .SetRefinedItem(refinedItem);
            });

        this.HandleUpdateCount();
    }

    private void HandleUpdateCount()
    {
        var allPatterns = LoadCSVUtils.LoadAlchemyList();
        var headerLabel = SingletonMonoBehaviour<TranslationController>
            .Instance
            .GetTranslationUICommonWord(
                SingletonMonoBehaviour<LanguageSetting>.Instance.RPCLanguage.Value,
                Translation.UICommonWordsKey.AlchemyPatterns
            );

        // With 3 refined of 20 recipes the header reads label ( 3/20 ); the total comes from
        // reloading the alchemy CSV on each call.
        this.Text_HeaderLabel.text = $"{headerLabel} ( {this.refinedPatternsManager.RPRefinedPatterns.Count}/{allPatterns.Count} )";
    }
}

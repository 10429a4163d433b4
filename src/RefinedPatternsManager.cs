/*
 * Keeps the refining recipes the player has acquired as a reactive collection. On a loaded game,
 * Start registers the alchemies stored in the current save. At runtime, HandleSetRPRefinedPatterns
 * adds a purchased recipe only when no entry has the same two input item ids and the same result
 * id. Both paths go through SetRPRefinedPatterns, which also refuses an id that is already
 * present.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class RefinedPatternsManager : MonoBehaviour
{
    // 錬金の情報を保持する
    private ReactiveCollection<Alchemy> rpRefinedPatterns = new ReactiveCollection<Alchemy>();

    public IReadOnlyReactiveCollection<Alchemy> RPRefinedPatterns
    {
        get { return rpRefinedPatterns; }
    }

    void Start()
    {
        // ニューゲームのときは何もしない
        if (SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.isNewGame)
        {
            return;
        }

        // セーブデータがない場合は何もしない
        if (GetAlchemies() == null)
        {
            return;
        }

        // セーブデータの精錬レシピを登録する
        GetAlchemies().ForEach(a => SetRPRefinedPatterns(a));
    }

    /// <summary>
    /// 精錬購入時
    /// </summary>
    /// <param name="alchemyPattern">精錬情報</param>
    public void HandleSetRPRefinedPatterns(Alchemy alchemyPattern)
    {
        // 精錬レシピリストに登録されていない場合は新規で追加する
        bool isNewPattern = rpRefinedPatterns
                                .Where(a => alchemyPattern.aItemId == a.aItemId 
                                        && alchemyPattern.bItemId == a.bItemId 
                                        && alchemyPattern.alchemizedItemId == a.alchemizedItemId)
                                .ToList().Count == 0;

        if (isNewPattern)
        {
            SetRPRefinedPatterns(alchemyPattern);
        }
    }

    /// <summary>
    /// Duplicates are checked by id alone, so this method lets two recipes with the same items but
    /// different ids through; HandleSetRPRefinedPatterns filters by items first.
    /// </summary>
    public void SetRPRefinedPatterns(Alchemy alchemyPattern)
    {
        // IDで比較して、存在しなければ追加
        bool isRegistered = rpRefinedPatterns
                                        .Any(a => a.id == alchemyPattern.id);
        if (!isRegistered)
        {
            // Adding raises the collection's add notification for its subscribers.
            rpRefinedPatterns.Add(alchemyPattern);
        }
    }
    
    private List<Alchemy> GetAlchemies()
    {
        // Reads the current save on each call, so Start reads it twice.
        return SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentSaveData().Alchemies;
    }
}

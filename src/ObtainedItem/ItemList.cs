/*
 * Keeps the on-screen grid of obtained items in step with the dungeon manager's item list. During
 * battle, new items are shown by spawning hidden icons, playing drop animations on the three fixed
 * DropItem slots, then flying each drop to its icon's grid cell and revealing it. The grid is
 * emptied when the dungeon state becomes Suspension, Clear or None. When loading a saved game,
 * stored items are added at once and shown after the state first reaches Walk.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using Dungeons;
using Cysharp.Threading.Tasks;
using Lean.Pool;
using System;

namespace ObtainedItem
{
    public class ItemList : MonoBehaviour
    {
        [SerializeField] private DungeonManager  dungeonManager;
        [SerializeField] private Item obtainedItemPrefab;
        [SerializeField] private AnimConfig animConfig;
        /// <summary>
        /// Only three drop slots exist, which is why a batch larger than three is skipped.
        /// </summary>
        [SerializeField] private DropItem[] dropItems = new DropItem[3];

        private GridLayoutGroup gridLayoutGroup;
        /// <summary>
        /// View-side icons, kept in the same order as the manager's items so counts can be
        /// compared.
        /// </summary>
        private List<Item> obtainedItems = new();

        private void Awake()
        {
            // get components
            gridLayoutGroup = GetComponent<GridLayoutGroup>();
        }
        private void Start()
        {
            // ダンジョンの切り替わりに応じて所持品一覧(View)をリセットする 
            dungeonManager.RPDungeonState
                .ObserveEveryValueChanged(a => a.Value)
                .Where(a => a is CDungeonState.Suspension or CDungeonState.Clear or CDungeonState.None)
                .Subscribe(_ =>
                {
                    ResetItemList();
                })
                .AddTo(gameObject);

            // Throttle waits until adds stop for 15 ms and passes only the last add, so a burst of
            // items is handled once and all of them use that last item's sprite.
            dungeonManager.RPObtainedItems
                .ObserveAdd()
                .Where(_ => dungeonManager.RPDungeonState.Value == CDungeonState.Battle)
                .Throttle(System.TimeSpan.FromMilliseconds(15f))
                .Subscribe(async value =>
                {
                    // Compares model and view counts, so the batch size is found regardless of how
                    // many adds the throttle merged. Example: manager holds 5 and the view holds
                    // 3, so diff is 2. A diff of 0 or less, or over 3, returns without adding
                    // icons.
                    int diff = dungeonManager.RPObtainedItems.Count - obtainedItems.Count;
                    if(diff <= 0 || 3 < diff)
                    {
                        return;
                    }

                    dungeonManager.SetIsAnimation(true);

                    Sprite sprite = LoadSpriteUtils.GetItemSprite(value.Value.fileName);

                    for(int i = 0; i < diff; i++)
                    {
                        await AddItem(sprite);
                        DropItem(sprite, i);
                        await UniTask.Delay(animConfig.ItemDropDelay / 2);
                    }
                    
                    await UniTask.Delay(animConfig.ItemGetDelay);

                    dungeonManager.SetIsAnimation(false);

                    // Right after the drop loop the new icons sit at the end of the list. Example:
                    // the count is 5 and diff is 2, so indexes 3 and 4 fly to slots 0 and 1.
                    for(int i = 0; i < diff; i ++)
                    {
                        int obtainedItemsIndex = obtainedItems.Count - diff + i;
                        GetItem(obtainedItemsIndex, i);
                        await UniTask.Delay(animConfig.ItemDropDelay);
                    }
                })
                .AddTo(gameObject);

            // A new game or a missing save leaves the grid empty, so it is filled only by battle
            // drops.
            if(SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.isNewGame)
            {
                return;
            }

            Dungeons.SaveData saveData = SingletonMonoBehaviour<SaveDataLoadingManager>.Instance.GetCurrentDungeonSaveData();
            if(saveData == null)
            {
                return;
            }

            LoadSaveData(saveData);
        }

        /// <summary>
        /// async void, so callers do not wait for the drop animation. The drop loop only waits half
        /// of ItemDropDelay between items.
        /// </summary>
        private async void DropItem(Sprite sprite, int dropItemsIndex)
        {
            dropItems[dropItemsIndex].SetSprite(sprite);
            await dropItems[dropItemsIndex].StartDropAnimation();
        }

        private async void GetItem(int obtainedItemsIndex, int dropItemsIndex)
        {
            // The position is read one frame after the grid layout is switched off, and the layout
            // is switched back on before the fly animation starts.
            SetLayoutEnabled(false);
            await UniTask.DelayFrame(1);

            try
            {
                Vector2 position = obtainedItems[obtainedItemsIndex].GetPosition();
                SetLayoutEnabled(true);

                await dropItems[dropItemsIndex].StartGetAnimation(position);
                obtainedItems[obtainedItemsIndex].SetEnabled(true);
            }
            catch(ArgumentOutOfRangeException ex)
            {
                Debug.LogError($"ダンジョン内のアイテム取得アニメーションにて、情報の配列が存在しませんでした。\n開発側では認識済みであり問題はないので、このデバッグ文は無視してください。\n{ex}");
            }
        }

        /// <summary>
        /// Spawns from the pool hidden and appends to the list before the one-frame wait, so the
        /// list count rises at once when the call starts.
        /// </summary>
        private async UniTask AddItem(Sprite sprite)
        {
            Item item = LeanPool.Spawn(obtainedItemPrefab);
            item.SetSprite(sprite);
            item.SetEnabled(false);
            item.SetParent(this.transform);
            obtainedItems.Add(item);

            await UniTask.DelayFrame(1);
        }

        private void ResetItemList()
        {
            // Returns icons to the pool instead of destroying them.
            obtainedItems.ForEach(a => LeanPool.Despawn(a));
            obtainedItems.Clear();
        }

        private void SetLayoutEnabled(bool enabled)
        {
            gridLayoutGroup.enabled = enabled;
        }

        private async void LoadSaveData(Dungeons.SaveData saveData)
        {
            // Each async lambda runs up to its first await inside AddItem, so every icon is
            // appended in save order before the wait below. The lambdas themselves are not
            // awaited.
            saveData.ObtainedItems.ForEach(async a => {
                Sprite sprite = LoadSpriteUtils.GetItemSprite(a.fileName);
                await AddItem(sprite);
            });

            await UniTask.WaitUntil(() => 
            {
                return dungeonManager.RPDungeonState.Value == CDungeonState.Walk; 
            });

            obtainedItems.ForEach(a => a.SetEnabled(true));
        }
    }
}

/*
 * Builds an in-app purchase shop by placing one IAPSlot prefab instance at each anchor rectangle
 * of a layout asset and animating the slots in and out. Init resolves each requested pack through
 * its backup chain to the first purchasable one, chooses a prefab size from the rectangle's area
 * and wires button, price and analytics handling. While enabled, the shop listens for purchase and
 * timer-end events; when a non-consumable pack's SKU becomes unpurchasable, its slot is animated
 * out, destroyed and replaced by the next available backup pack. Open and close animations share
 * one stored routine, so starting one stops the other.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//NewIAP / Swap
public class NewIAPShop : MonoBehaviour
{
	#region variables
	[Header("Visuals")]
	[SerializeField] IapLayoutScriptable _layout;
	/// <summary>
	/// Left and bottom padding form the first offset vector passed to SetAnchorPoints; right and
	/// top form the second.
	/// </summary>
	[SerializeField] float _slotPaddingTop;
	[SerializeField] float _slotPaddinBottom;
	[SerializeField] float _slotPaddingRight;
	[SerializeField] float _slotPaddingLeft;

	[Header("Animation")]
	[SerializeField] AnimationScriptable _slotInAnimation;
	[SerializeField] AnimationScriptable _slotOutAnimation;
	[SerializeField] float delayBetweenSlots;

	[Header("Data")]
	[SerializeField] IAPShopPackPrefabsScriptable[] _iapPackInfos;

	[Header("Misc")]
	[SerializeField] IAPPackID[] _requestedIAPS;
	[SerializeField] float _initialWaitTime;
	/// <summary>
	/// Built from _iapPackInfos by pack ID; Dictionary.Add throws if two entries share an ID.
	/// </summary>
	Dictionary<IAPPackID, IAPShopPackPrefabsScriptable> _iapPacks;

	public IAPSlot ActiveSlot
	{
		get { return _activeSlot; }
		// Assigning a slot logs a PurchaseOpened analytics event with its SlotDataInfo; assigning
		// null logs nothing.
		set {
			_activeSlot = value;
			if (_activeSlot) {
				SingletonBase<AnalyticsManager>.Instance.LogEventProduct("NewStore", AnalyticsManager.ProductStateEnum.PurchaseOpened, _activeSlot.SlotDataInfo);
			}
		}
	}
	[SerializeField]
	IAPSlot _activeSlot;
	/// <summary>
	/// The open or close routine currently running, kept so the next open or close can stop it
	/// first.
	/// </summary>
	IEnumerator _animationRoutine;
	bool _initialized;
	DDEventManager<DDSportsEventManager>.GenericObserver itemBoughtObserver;
	DDEventManager<DDSportsEventManager>.GenericObserver iapTimerEnded;
	#endregion

	//called at the start by the system owner, prebujild this slots, hide them and wait until needed.
	public IEnumerator Init()
	{
		// Guards against building the slots twice, since ShowSlots and OpenSlots can both start
		// Init.
		if (!_initialized)
		{
			CreateIAPPackLookUpTable();
			var rects = _layout.AnchorPoints;
			List<RectTransform> slots = new List<RectTransform>(rects.Length);
			for (int i = 0; i < rects.Length; i++)
			{
				var actualReequestedID = _requestedIAPS[i];
				bool found = false;
				// Follows BackupBack links until a pack is available; if the chain ends first, the
				// last pack in it is used anyway.
				while (!found)
				{
					if (PackAvailable(actualReequestedID))
					{
						found = true;
					}
					else
					{
						if (_iapPacks[actualReequestedID].BackupBack)
						{
							actualReequestedID = _iapPacks[actualReequestedID].BackupBack.IAPPackID;
						}
						else
						{
							found = true;
						}
					}
				}

				var instance = GetIapPackInstance(actualReequestedID, CalculateSize(rects[i]));
				instance.SlotID = i;
				instance.SetAnchorPoints(rects[i], new Vector2(_slotPaddingLeft, _slotPaddinBottom), new Vector2(_slotPaddingRight, _slotPaddingTop));
			}
			_initialized = true;
			HideSlots();
			OpenSlots();
			// All building happens before this single yield, so the coroutine finishes one frame
			// after it starts.
			yield return null;
		}
	}

	void OnEnable()
	{
		// Both observers are stored so OnDisable can unregister them.
		itemBoughtObserver = DDSportsEventManager.AddObserver(() => "NewIAPShop", SEevent =>
		{
			CheckAvailabilityOfCurrentStock();
		}, DDSportsEvents.ItemBought);
		iapTimerEnded = DDSportsEventManager.AddObserver(() => "NewIAPShop", SEevent =>
		{
			// The timer-end event carries the SKU string of the pack that expired.
			ItemNowUnavailable((string)SEevent.EventObject);
		}, DDSportsEvents.IAPTimeEnded);
		// Rechecks stock on every enable, because purchases made while disabled raised no events
		// here.
		CheckAvailabilityOfCurrentStock();
	}

	void CheckAvailabilityOfCurrentStock()
	{
		//we check for any active slot material that is not present we command a push to the right at the slot with new prefab.
		var iapSlots = GetComponentsInChildren<IAPSlot>();
		List<string> unavailableItems = new List<string>();
		for (int i = 0; i < iapSlots.Length; i++)
		{
			if (_iapPacks[iapSlots[i].IAPPackID].Info)
			{
				// A custom SKU enum means the SKU string is used; otherwise the enum name serves
				// as the SKU.
				string packID = _iapPacks[iapSlots[i].IAPPackID].Info.SkuEnum == SKUEnum.sku_custom
					? _iapPacks[iapSlots[i].IAPPackID].Info.SKU
					: _iapPacks[iapSlots[i].IAPPackID].Info.SkuEnum.ToString();
				if (!SingletonBase<NewIAPSetup.IAPManager>.Instance.CanPurchaseProduct(packID))
				{
					unavailableItems.Add(packID);
				}
			}
		}
		// SKUs are gathered first and handled afterwards; each ItemNowUnavailable call scans the
		// children again itself.
		for (int i = 0; i < unavailableItems.Count; i++)
		{
			ItemNowUnavailable(unavailableItems[i]);
		}
	}

	void OnDisable()
	{
		// Removal goes through the event manager singleton, so it is skipped when that instance is
		// null.
		if (itemBoughtObserver != null && SingletonBase<DDEventManager<DDSportsEventManager>>.Instance != null)
		{
			DDSportsEventManager.RemoveObserver(itemBoughtObserver, DDSportsEvents.ItemBought);
		}
		itemBoughtObserver = null;

		if (iapTimerEnded != null && SingletonBase<DDEventManager<DDSportsEventManager>>.Instance != null)
		{
			DDSportsEventManager.RemoveObserver(iapTimerEnded, DDSportsEvents.IAPTimeEnded);
		}
		iapTimerEnded = null;
	}

	void ItemNowUnavailable(string sku)
	{
		var iapSlots = GetComponentsInChildren<IAPSlot>();
		IAPSlot slotToSwitch=null;
		// CoinChallenger is only kept when no slot matches, and then slotToSwitch stays null and
		// nothing happens.
		IAPPackID targetPackID= IAPPackID.CoinChallenger;
		for (int i = 0; i < iapSlots.Length; i++)
		{
			if (_iapPacks[iapSlots[i].IAPPackID].Info)
			{
				string packID = _iapPacks[iapSlots[i].IAPPackID].Info.SkuEnum == SKUEnum.sku_custom
					? _iapPacks[iapSlots[i].IAPPackID].Info.SKU
					: _iapPacks[iapSlots[i].IAPPackID].Info.SkuEnum.ToString();
				// Only the first slot holding a non-consumable pack with this SKU is replaced;
				// consumable packs stay in place.
				if (packID == sku && _iapPacks[iapSlots[i].IAPPackID].Info.NonConsumable)
				{
					slotToSwitch = iapSlots[i];
					targetPackID = _iapPacks[slotToSwitch.IAPPackID].BackupBack.IAPPackID;
					break;
				}
			}
		}
		if (slotToSwitch)
		{
			bool found = false;
			// The walk starts at the expired pack's backup and ends at the first available pack or
			// at the chain's end.
			while (!found)
			{
				if (PackAvailable(targetPackID))
				{
					found = true;
				}
				else
				{
					if (_iapPacks[targetPackID].BackupBack)
					{
						targetPackID = _iapPacks[targetPackID].BackupBack.IAPPackID;
					}
					else
					{
						found = true;
					}
				}
			}
			StartCoroutine(SwitchSlotRoutine(slotToSwitch, targetPackID));
		}
	}

	bool PackAvailable(IAPPackID id)
	{
		// Packs without IAP info are normal slots and always count as available.
		if (!_iapPacks[id].Info)
		{
			return true;
		}
		string packID = _iapPacks[id].Info.SkuEnum == SKUEnum.sku_custom
			? _iapPacks[id].Info.SKU
			: _iapPacks[id].Info.SkuEnum.ToString();
		if (SingletonBase<NewIAPSetup.IAPManager>.Instance.CanPurchaseProduct(packID))
		{
			// A pack is marked as seen whenever its availability check succeeds, so each check
			// during Init or a switch records a view.
			SingletonBase<NewIAPSetup.IAPManager>.Instance.SawBundle(packID);
			return true;
		}
		return false;
	}

	void CreateIAPPackLookUpTable()
	{
		_iapPacks = new Dictionary<IAPPackID, IAPShopPackPrefabsScriptable>();
		for (int i = 0; i < _iapPackInfos.Length; i++)
		{
			_iapPacks.Add(_iapPackInfos[i].IAPPackID, _iapPackInfos[i]);
		}
	}

	IAPSlot GetIapPackInstance(IAPPackID id, IAPSlotSize size)
	{
		var pack = _iapPacks[id];
		IAPSlot prefab = null;
		switch (size)
		{
			case IAPSlotSize.Small:
				prefab = pack.Small;
				break;
			case IAPSlotSize.Wide:
				prefab = pack.Wide;
				break;
			case IAPSlotSize.Tall:
				prefab = pack.Tall;
				break;
			case IAPSlotSize.Large:
				prefab = pack.Large;
				break;
		}

		var slotInstance = Instantiate(prefab, transform);
		// prefab now refers to the new instance, so the click closures below capture the instance,
		// not the asset.
		prefab = slotInstance.GetComponent<IAPSlot>();

		//if it has info, we are using a package from unity iap
		if (pack.Info)
		{
			//depending on the platform, we will get a different package and thus a different price. We will get the data out of the info
			string pack_sku = pack.Info.SkuEnum == SKUEnum.sku_custom ? pack.Info.SKU : pack.Info.SkuEnum.ToString();
			prefab.SlotDataInfo = pack_sku;

			//button interventions
			if (prefab.Interactions != null)
			{
				foreach (Button button in prefab.Interactions)
				{
					button.onClick.AddListener(() =>
					{
						Debug.Log("Pressed Button: " + prefab.name);
						// A click raises a BuyItem event carrying the SKU and the store name, then
						// logs PurchaseStarted.
						DDSportsEventManager.AddSportsEvent(DDSportsEvents.BuyItem, new[] { pack_sku, "NewStore" });

						SingletonBase<AnalyticsManager>.Instance.LogEventProduct("NewStore", AnalyticsManager.ProductStateEnum.PurchaseStarted, pack_sku);
					});
				}
			}
			if (prefab.Prices != null && prefab.Prices.Count > 0)
			{
				//we read the info, and we create the real price string
				string price = SingletonBase<NewIAPSetup.IAPManager>.Instance.GetPriceAndCurrency(pack_sku);
				// Every price text on the slot gets the same price and currency string for this
				// SKU.
				foreach (Text pr in prefab.Prices)
				{
					pr.text = price;
				}
			}
		}
		//if not, it is a normal slot
		else
		{
			prefab.SlotDataInfo = prefab.IAPPackID.ToString();
			//button interventions
			if (prefab.Interactions != null)
			{
				foreach (Button button in prefab.Interactions)
				{
					button.onClick.AddListener(() =>
					{
						Debug.Log("Pressed Button: " + prefab.name);
					});
				}
			}
		}

		return prefab;
	}

	/// <summary>
	/// For example, a width of 0.5 and a height of 1 give an area of 0.5, so the slot is Large.
	/// </summary>
	IAPSlotSize CalculateSize(AnchorPoints anchorPoints)
	{
		var width = anchorPoints._maxX - anchorPoints._minX;
		var height = anchorPoints._maxY - anchorPoints._minY;
		var area = width * height;
		//it must be at least 50% of the area, we make it large
		if (area >= 0.50f)
		{
			return IAPSlotSize.Large;
		}
		//if its larger in width than in height, we make it wide
		if ((area >= 0.25f) && width > height)
		{
			return IAPSlotSize.Wide;
		}
		//it must be made larger in the height
		if ((area >= 0.25f) && width < height)
		{
			return IAPSlotSize.Tall;
		}
		//we make it small
		return IAPSlotSize.Small;
	}

	public void SwitchSlot(int slotToSwitchID, IAPPackID newPack)
	{
		// Looks up the slot by SlotID; when no slot has that ID, the switch routine receives null
		// and does nothing.
		SwitchSlotRoutine(slotToSwitchID, newPack);
	}

	//this is called out by the manager when available
	public void ShowSlots()
	{
		// Inactive slots are included so that slots hidden by HideSlots can be activated again.
		var slots = GetComponentsInChildren<IAPSlot>(true);
		if (_initialized)
		{
			for (int i = 0; i < slots.Length; i++)
			{
				slots[i].gameObject.SetActive(true);
			}
		}
		else
		{
			StartCoroutine(Init());
		}
	}

	public void HideSlots()
	{
		var slots = GetComponentsInChildren<IAPSlot>();
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i].gameObject.SetActive(false);
		}
	}

	public void OpenSlots()
	{
		if (!_initialized)
		{
			StartCoroutine(Init());
		}
		else
		{
			StartCoroutine(GetOpenSlotsRoutine());
		}
	}
	public void CloseSlots()
	{
		StartCoroutine(GetCloseRoutine());
	}

	public IEnumerator GetOpenSlotsRoutine()
	{
		if (_animationRoutine != null)
		{
			// Unity stops only this routine; the per-slot animations it has already started keep
			// running.
			StopCoroutine(_animationRoutine);
		}
		_animationRoutine = OpenSlotsRoutine();
		return _animationRoutine;
	}

	public IEnumerator GetCloseRoutine()
	{
		if (_animationRoutine != null)
		{
			StopCoroutine(_animationRoutine);
		}
		_animationRoutine = CloseSlotsRoutine();
		return _animationRoutine;
	}

	/// <summary>
	/// The slot IDs match those set in Init, so the ID also indexes the layout's anchor points.
	/// </summary>
	void SwitchSlotRoutine(int slotToSwitchID, IAPPackID newPack)
	{		
		var iapSlots = GetComponentsInChildren<IAPSlot>();
		IAPSlot slotToSwitch = null;
		for (int i = 0; i < iapSlots.Length; i++)
		{
			if (iapSlots[i].SlotID == slotToSwitchID)
			{
				slotToSwitch = iapSlots[i];
				break;
			}
		}
		StartCoroutine(SwitchSlotRoutine(slotToSwitch, newPack));
	}

	IEnumerator SwitchSlotRoutine(IAPSlot slotToSwitch, IAPPackID newPack)
	{
		if (slotToSwitch != null)
		{
			// An open slot first plays its own close routine before the out animation starts.
			if (slotToSwitch.IsSlotActive)
			{
				yield return StartCoroutine(slotToSwitch.GetCloseSlotRoutine());
			}

			// The ID is read before the slot is destroyed so the replacement can reuse the same
			// anchor rectangle.
			int id = slotToSwitch.SlotID;

			// The replacement keeps the old slot's size category because the size comes from the
			// same rectangle.
			var size = CalculateSize(_layout.AnchorPoints[slotToSwitch.SlotID]);

			yield return StartCoroutine(_slotOutAnimation.AnimationRoutine(slotToSwitch.transform));
			//Destroy old
			Destroy(slotToSwitch.gameObject);

			var instance = GetIapPackInstance(newPack, size);
			instance.SlotID = id;
			instance.SetAnchorPoints(_layout.AnchorPoints[id], new Vector2(_slotPaddingLeft, _slotPaddinBottom),
				new Vector2(_slotPaddingRight, _slotPaddingTop));

			if (instance != null)
			{
				//we command the animation
				yield return StartCoroutine(_slotInAnimation.AnimationRoutine(instance.transform));
			}

		}
	}

	IEnumerator OpenSlotsRoutine(System.Action OnComplete = null)
	{
		var slots = GetComponentsInChildren<IAPSlot>(true);
		for (int i = 0; i < slots.Length; i++)
		{
			// All slots are scaled to zero before the staggered loop, so slots not yet reached
			// stay invisible.
			slots[i].transform.localScale = Vector3.zero;
		}
		for (int i = 0; i < slots.Length; i++)
		{
			StartCoroutine(_slotInAnimation.AnimationRoutine(slots[i].transform));
			// With no positive delay, every slot animation starts in the same frame and the
			// routine never yields.
			if (delayBetweenSlots > 0)
			{
				yield return new WaitForSeconds(delayBetweenSlots);
			}
		}
		OnComplete?.Invoke();
	}

	IEnumerator CloseSlotsRoutine(System.Action OnComplete = null)
	{
		var slots = GetComponentsInChildren<IAPSlot>();
		for (int i = 0; i < slots.Length; i++)
		{
			StartCoroutine(_slotOutAnimation.AnimationRoutine(slots[i].transform));
			if (delayBetweenSlots > 0)
			{
				yield return new WaitForSeconds(delayBetweenSlots);
			}
		}
		OnComplete?.Invoke();
	}

	/// <summary>
	/// Returns whether there was an active slot to close, so callers can tell if the request was
	/// handled.
	/// </summary>
	public bool CloseActiveSlot()
	{
		if(ActiveSlot)
		{
			ActiveSlot.CloseIAPSlot();
			return true;
		}

		return false;
	}
}

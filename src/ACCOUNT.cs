/*
 * The player's progress: one RecordAccount, read lazily from the encrypted file "account.xml" in
 * Application.persistentDataPath on first use and written back by Save() and by every mutator, so
 * money, best results, stars, the full version, the free levels and the review timer survive a
 * restart. The full version is set only by SetFull, which ScenePurchase calls on a completed
 * purchase or restore. The free-level gate is FREE_LEVELS plus the levels unlocked by ads (xk).
 */
using System;
using UnityEngine;

public static class ACCOUNT
{
	private const string FILE_NAME = "account.xml";
	private const int FREE_LEVELS = 8;
	private const uint REVIEW_DELAY = 60 * 60; // seconds until the rate-the-app prompt
	private const string STORE_URL = "market://details?id=ru.daldaza.rooms";

	private static RecordAccount account = null;

	private static RecordAccount Get()
	{
		if(account == null){
			Load();
		}
		return account;
	}

	// Rereads the saved account; a missing or unreadable file gives a new account.
	public static void Load()
	{
		account = XMLStoreClass.LoadFromEncrypted(typeof(RecordAccount), FILE_NAME) as RecordAccount;
		if(account == null){
			account = new RecordAccount();
			account.version = RecordAccount.Version.LITE;
		}
		if(account.money == null){
			account.money = new Money();
		}
		if(account.reviewDate == DateTime.MinValue){
			account.reviewDate = DateTime.Now.AddSeconds(REVIEW_DELAY);
		}
	}

	public static void Save()
	{
		XMLStoreClass.SaveToEncrypted(Get(), FILE_NAME);
	}

	// money
	public static Money GetMoney()
	{
		return new Money().Add(Get().money);
	}

	public static void AddMoney(Money money)
	{
		if(money != null){
			Get().money = Get().money.Add(money);
			Save();
		}
	}

	public static void DecMoney(Money money)
	{
		if(money != null){
			Money m = Get().money;
			Get().money = new Money {
				ingame = Mathf.Max(0, m.ingame - money.ingame),
				real = Mathf.Max(0, m.real - money.real),
				special = Mathf.Max(0, m.special - money.special)
			};
			Save();
		}
	}

	// version
	public static RecordAccount.Version GetVersion()
	{
		return Get().version;
	}

	public static bool IsFull()
	{
		return Get().version == RecordAccount.Version.FULL;
	}

	// Only for a completed purchase of the full version; xk is the count of levels unlocked by ads.
	public static void SetFull(int xk)
	{
		Get().version = RecordAccount.Version.FULL;
		Get().xk = xk;
		Save();
	}

	public static int GetXK()
	{
		return Get().xk;
	}

	// free levels: quests with a lower index are free
	public static int MaxFreeLevelsTotal()
	{
		return FREE_LEVELS + Get().xk;
	}

	public static int MaxFreeLevels()
	{
		return Mathf.Min(MaxFreeLevelsTotal(), Task.GetQuestCount());
	}

	// Raises the gate to count free levels (an ad unlocks one more); never lowers it.
	public static void SetFreeLevel(int count)
	{
		Get().xk = Mathf.Max(Get().xk, count - FREE_LEVELS);
		Save();
	}

	// results
	public static RecordResult GetResults(string quest_id)
	{
		if(Get().results != null){
			foreach(RecordResult r in Get().results){
				if(r != null && r.scene_id == quest_id){
					return r;
				}
			}
		}
		return null;
	}

	// Keeps the better of the stored and the new result: more stars, then the lower time.
	public static void AddResults(RecordResult result)
	{
		if(result == null){
			return;
		}
		RecordResult copy = new RecordResult { scene_id = result.scene_id, stars = result.stars, time = result.time };
		RecordResult[] results = Get().results ?? new RecordResult[0];
		for(int n = 0; n < results.Length; n++){
			RecordResult old = results[n];
			if(old != null && old.scene_id == result.scene_id){
				if(copy.stars > old.stars || (copy.stars == old.stars && copy.time < old.time)){
					results[n] = copy;
					Save();
				}
				return;
			}
		}
		RecordResult[] list = new RecordResult[results.Length + 1];
		results.CopyTo(list, 0);
		list[results.Length] = copy;
		Get().results = list;
		Save();
	}

	public static int GetStars()
	{
		int stars = 0;
		if(Get().results != null){
			foreach(RecordResult r in Get().results){
				if(r != null){
					stars += r.stars;
				}
			}
		}
		return stars;
	}

	public static int GetStars(string quest_id)
	{
		RecordResult r = GetResults(quest_id);
		return r != null ? r.stars : 0;
	}

	// best time in seconds, 0 if the quest has no result
	public static float GetTime(string quest_id)
	{
		RecordResult r = GetResults(quest_id);
		return r != null ? r.time : 0f;
	}

	public static RecordAccount.SEX GetSex()
	{
		return Get().sex;
	}

	public static string GetStoreURL()
	{
		return STORE_URL;
	}

	// review prompt timer: due once its date has passed; stopped for ever by StopReviewTime
	public static bool ReviewRequired()
	{
		return DateTime.Now >= Get().reviewDate;
	}

	public static void StopReviewTime()
	{
		Get().reviewDate = DateTime.MaxValue;
		Save();
	}

	public static void ResetReviewTime(uint seconds = REVIEW_DELAY)
	{
		Get().reviewDate = DateTime.Now.AddSeconds(seconds);
		Save();
	}
}

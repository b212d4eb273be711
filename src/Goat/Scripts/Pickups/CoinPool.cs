/*
 * Creates count inactive coins at start and hands out the first inactive one; ResetCoins returns
 * them all to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinPool : MonoBehaviour {
	public GameObject coinPrefab;
	public int count = 30;
	private List<GameObject> coins = new List<GameObject>();

	void Start() {
		for (int i = 0; i < count; i++) {
			GameObject coin = (GameObject)Instantiate(coinPrefab);
			coin.GetComponent<Pickup>().wasGenerated = true;
			coin.SetActive(false);
			coins.Add(coin);
		}
	}

	public GameObject GetCoin() {
		foreach (GameObject coin in coins) {
			if (!coin.activeSelf) {
				return coin;
			}
		}
		// Null when every coin is in use, so callers must check.
		return null;
	}

	public void ResetCoins() {
		foreach (GameObject coin in coins) {
			coin.SetActive(false);
		}
	}
}

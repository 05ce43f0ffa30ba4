/*
 * On Awake, records SelectId as the selected role and refills the fish prefab list with the
 * prefabs of three consecutive element ids; the default gives 5, 6 and 7.
 */
using UnityEngine;

public class LoadPlayerPrafabs : MonoBehaviour
{
	public static LoadPlayerPrafabs Instence = null;
	public int SelectId = 5;
	// Use this for initialization
	void Awake () {
		Instence = this;
		PlayerAccountDB.SetCurrentSelectRoleGUID (SelectId);
		PlayerAccountDB.ClearFishPrefabList ();
		for(int i = SelectId; i <  SelectId + 3; i++)
		{
			GameElementDataTableInfo gedt = LoadGameConfigDB.Instance.GetElementInfo (i);
			PlayerAccountDB.AddFishPrefabList (gedt.ElementPrefab);
		}
	}

	void Start () {

	}
}

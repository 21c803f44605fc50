using UnityEngine;
using System.Collections;

public class startWeapon : MonoBehaviour
{
	vp_FPInventory m_Inventory;

	void Awake()
	{
		m_Inventory = transform.GetComponent<vp_FPInventory>();
		Debug.Log(m_Inventory.m_ItemCapInstances.Count);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.I))
		{
			
			string weaponname = "L11A3";
			for (int i = 0; i < m_Inventory.m_ItemCapInstances.Count; i++)
			{
				if (m_Inventory.m_ItemCapInstances[i].Type.name == weaponname)
				{
					m_Inventory.TryGiveItem(m_Inventory.m_ItemCapInstances[i].Type, 0);
				}
			}
		}
	}

	public IEnumerator startingWeapon(string weaponName, string ammoName, int ammoAmount)
	{
		
		Debug.Log(weaponName);
		int i = 0;
		while (i < m_Inventory.m_ItemCapInstances.Count)
		{
			if (m_Inventory.m_ItemCapInstances[i].Type.name == weaponName)
			{
				m_Inventory.TryGiveItem(m_Inventory.m_ItemCapInstances[i].Type, 0);
			}
			if (m_Inventory.m_ItemCapInstances[i].Type.name == ammoName)
			{
				m_Inventory.TryGiveUnits(m_Inventory.m_ItemCapInstances[i].Type as vp_UnitType, ammoAmount);
			}
			// Yields on each iteration, so with ten caps the grant spans ten frames.
			yield return null;
			i++;
		}
	}
}

/*
 * Holds state for an address book demo: column width, a 150 row height, a cap of 50 rendered
 * contacts, the contacts, their pictures and a scroll view.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	using UI;
	using Internal;

	public class AddressBookDemo : NPDisabledFeatureDemo
	{
		#region Fields

		private 	float                       	m_eachColumnWidth;
		private 	float                       	m_eachRowHeight 			= 150f;
		private 	int                         	m_maxContactsToRender 		= 50;
		
		private 	AddressBookContact[]        	m_contactsInfo;
		private 	Texture[]                   	m_contactPictures;
		private		GUIScrollView					m_contactsScrollView;

		#endregion
		
	}
}

/*
 * Plain data for one unit and its sections; sorting compares unitOrder only.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Unit:IComparable<Unit>
{
		public int unitOrder;
		public string unitName;
		public string unitTitle;
		public List<Section> sections = new List<Section>();  
		public int grade;
		public int unitVersion;
		public int unitID;
		public Sprite unitIcon;
		public Sprite unitIcon_wood;
		/// <summary>
		/// Ties on unitOrder return 0, and List.Sort is unstable, so such units can end up in
		/// either order.
		/// </summary>
		public int CompareTo(Unit compareUnit)
		{
				// A null value means that this object is greater.
				if (compareUnit == null)
						return 1;
	 
				else
						return this.unitOrder.CompareTo(compareUnit.unitOrder);
		}  
}

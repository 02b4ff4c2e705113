/*
 * Plain data for one section of a unit, including its level count.
 */
using UnityEngine;

public class Section
{
		public string sectionTitle;
		public string sectionManagerName;
		public int totalLevelNumber;
		public Sprite sectionIcon;
		public string sectionInfo;   
}

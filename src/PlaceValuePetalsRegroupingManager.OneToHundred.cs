/*
 * Animates regrouping loose petals into a bouquet of one hundred, as part of the partial
 * PlaceValuePetalsRegroupingManager. The OneToHundred coroutine reads and changes shared state:
 * m_onePetalList holds loose petals, m_hundredFlowersList holds finished bouquets, and
 * m_hundredPetals is the latest bouquet instantiated from m_hundredPetalsPrefab. With at least 100
 * petals it flies the first hundred onto a new bouquet, destroys them, keeps the bouquet and
 * updates the One and Hundred labels on m_greenGround. With fewer it previews a bouquet, fills the
 * slots the petals can cover, blinks the empty ones, sends the petals back and destroys the
 * preview.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//本位值小花-几个十几个一：进制
public partial class PlaceValuePetalsRegroupingManager : SectionManager
{
	//花瓣汇集成花束的动画演示
	IEnumerator OneToHundred()
	{
		// Full bouquet case: exactly the first 100 list entries are consumed and any extras stay.
		// Bouquets here lay out in two columns: with n existing bouquets, x = -2 + (n%2)·width and
		// y = 3.2 − (n/2)·height, taken from the first bouquet's renderer bounds. So n = 3 gives
		// column 1, row 1, and an empty list uses (-2, 3.2), the same as n = 0.
		if(m_onePetalList.Count>=100)
		{
			// m_temp picks the Flower child each petal heads to; it steps up at i = 10, 20, …, 90,
			// so it equals i/10 and stays within 0 to 9.
			int m_temp = 0;
			//实例化一束花
			m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
			//设定花束的初始位置
			if(m_hundredFlowersList.Count!=0)
			m_hundredPetals.transform.position = new Vector3(-2+m_hundredFlowersList.Count%2*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x,4-m_hundredFlowersList.Count/2*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f,0);
			else
			m_hundredPetals.transform.position = new Vector3(-2,3.2f,0);
			//设置花束的图层高度
			m_hundredPetals.GetComponent<SpriteRenderer>().sortingOrder = -1;
			//激活花束的枝干
			m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
			//设置枝干的图层
			m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;
			//花束添加到花束的集合
			m_hundredFlowersList.Add(m_hundredPetals);
			//100个花瓣的动画
			for(int i=0;i<100;i++)
			{
				if(i%10==0&&i!=0)
				{
					m_temp++;
				}
				// Moves entries 99 down to 0 onto the flower chosen by m_temp on the newest
				// bouquet, the one just added to the list; the rotate and scale below address
				// entry i, so between them each of the first 100 petals is touched.
				iTween.MoveTo(m_onePetalList[99-i],iTween.Hash("x",m_hundredFlowersList[m_hundredFlowersList.Count-1].transform.Find("Colour").Find("Flower"+m_temp).position.x,"y",m_hundredFlowersList[m_hundredFlowersList.Count-1].transform.Find("Colour").Find("Flower"+m_temp).position.y,"time",0.5f,"easeType","linear"));
				// Rotation z = 35 + 36·i, so each petal turns a further 36 degrees from the
				// previous one; i = 2 gives 107.
				iTween.RotateTo(m_onePetalList[i],iTween.Hash("z",35+i*36,"time",0.5f,"easeType","linear"));
				iTween.ScaleTo(m_onePetalList[i],iTween.Hash("x",0.0625f,"y",0.0625f,"time",0.5f,"easeType","linear"));
				// Pauses after the tweens for i = 10, 20, …, 90 are issued, so nine pauses of 0.05
				// s stagger the groups of ten.
				if(i%10==0&&i!=0)
				yield return new WaitForSeconds(0.05f);
			}
			//等待动画演示时间
			yield return new WaitForSeconds(0.6f);
			//销毁花瓣对象
			for(int i=0;i<100;i++)
			{
				// Index 0 is removed each pass because Remove shifts the list down, so 100 passes
				// delete exactly the first hundred petals, the ones just animated.
				Destroy(m_onePetalList[0]);
				m_onePetalList.Remove(m_onePetalList[0]);
			}
			//切换花束的底图颜色的图层
			//枝干不显示
			m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = -1;
			//底图显示
			m_hundredPetals.transform.Find("Colour").GetComponent<SpriteRenderer>().sortingOrder = 2;
			// Raising Colour's order and activating it shows the coloured base over the sprig; its
			// Flower0 to Flower9 children, used only as move targets, are then hidden.
			m_hundredPetals.transform.Find("Colour").gameObject.SetActive(true);
			//小花的颜色和花瓣颜色对应（假的）
			for(int i=0;i<10;i++)
			{
				m_hundredPetals.transform.Find("Colour").Find("Flower"+i).gameObject.SetActive(false);
			}
			//更新显示数字
			m_greenGround.transform.Find("One").GetComponent<TextMesh>().text = m_onePetalList.Count.ToString();
			m_greenGround.transform.Find("Hundred").GetComponent<TextMesh>().text = m_hundredFlowersList.Count.ToString();
		}
		else
		{
			// Fewer than 100 petals: the preview bouquet shows how many are missing; it is never
			// added to m_hundredFlowersList and is destroyed at the end.
			m_hundredPetals = Instantiate(m_hundredPetalsPrefab);
			//当花束显示超过10个时，调整花束的大小，重新排队
			if(m_hundredFlowersList.Count!=0)
			{
				
				if(m_hundredFlowersList.Count<=10)
				{
					// A first bouquet at x-scale exactly 0.15 keeps the large two-column layout;
					// any other scale switches to the compact five-row grid at scale 0.06.
					if(m_hundredFlowersList[0].transform.localScale.x==0.15f)
					{
					m_hundredPetals.transform.position = new Vector3(-2+m_hundredFlowersList.Count%2*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x,4-m_hundredFlowersList.Count/2*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f,0);
					}
					else
					{
						// Compact grid: column n/5 and row n%5, so n = 7 sits in column 1, row 2.
						m_hundredPetals.transform.position = new Vector3(-2.5f+m_hundredFlowersList.Count/5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x,4-m_hundredFlowersList.Count%5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f,0);
						m_hundredPetals.transform.localScale = new Vector3(0.06f,0.06f,0);
					}
				}
				else
				{
					// Past ten bouquets the layout is always compact, and the count bands below
					// offset column and row so the grid wraps; n = 25 gives column 25/5−4 = 1 and
					// row 25%5+5 = 5, and n = 45 gives column 1 and row 10.
					m_hundredPetals.transform.localScale = new Vector3(0.06f,0.06f,0);
					//每行放5个，列最大放10个
					if(m_hundredFlowersList.Count<20)
					m_hundredPetals.transform.position = new Vector3(-2.5f+m_hundredFlowersList.Count/5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x,4-m_hundredFlowersList.Count%5*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f,0);
					else if(m_hundredFlowersList.Count<40)
					m_hundredPetals.transform.position = new Vector3(-2.5f + (m_hundredFlowersList.Count/5-4 )*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x,4-(m_hundredFlowersList.Count%5+5 )*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f,0);
					else if(m_hundredFlowersList.Count<60)
					m_hundredPetals.transform.position = new Vector3(-2.5f + (m_hundredFlowersList.Count/5-8 )*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x,4-(m_hundredFlowersList.Count%5+10 )*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f,0);
					else if(m_hundredFlowersList.Count<80)
					m_hundredPetals.transform.position = new Vector3(-2.5f + (m_hundredFlowersList.Count/5-8 )*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x,4-(m_hundredFlowersList.Count%5 )*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f,0);
					else
					m_hundredPetals.transform.position = new Vector3(-2.5f + (m_hundredFlowersList.Count/5-12 )*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.x,4-(m_hundredFlowersList.Count%5+5 )*m_hundredFlowersList[0].GetComponent<Renderer>().bounds.size.y-0.8f,0);
				}
			}
			else
			m_hundredPetals.transform.position = new Vector3(-2,3.2f,0);
			
			// Body behind at order -1 with the sprig in front at order 2, the same layering as the
			// full-bouquet case.
			m_hundredPetals.GetComponent<SpriteRenderer>().sortingOrder = -1;
			m_hundredPetals.transform.Find("Sprig").gameObject.SetActive(true);
			m_hundredPetals.transform.Find("Sprig").GetComponent<SpriteRenderer>().sortingOrder = 2;
			//花瓣加入花束
			Vector3[] m_tempOnePetalPos = new Vector3[m_onePetalList.Count];
			// Each petal's position, rotation and scale are saved so it can be returned exactly
			// after the preview.
			Vector3[] m_tempOnePetalEul = new Vector3[m_onePetalList.Count];
			Vector3[] m_tempOnePetalScale = new Vector3[m_onePetalList.Count];
			for(int i=0;i<m_onePetalList.Count;i++)
			{
				m_tempOnePetalPos[i] = m_onePetalList[i].transform.position;
				m_tempOnePetalEul[i] = m_onePetalList[i].transform.localEulerAngles;
				m_tempOnePetalScale[i] = m_onePetalList[i].transform.localScale;
				// Petal i goes to slot petal{i/10}/{i%10}, so petal 23 goes to petal2/3, taking
				// that slot's position and z rotation; with fewer than 100 petals every index has
				// a slot.
				iTween.MoveTo(m_onePetalList[i],iTween.Hash("x",m_hundredPetals.transform.Find("petal"+i/10).Find((i%10).ToString()).position.x,"y",m_hundredPetals.transform.Find("petal"+i/10).Find((i%10).ToString()).position.y,"time",0.5f,"easeType","linear"));
				iTween.RotateTo(m_onePetalList[i],iTween.Hash("z",m_hundredPetals.transform.Find("petal"+i/10).Find((i%10).ToString()).localEulerAngles.z,"time",0.5f,"easeType","linear"));
				// Uses the small scale 0.023 whenever the preview has the compact 0.06 layout:
				// more than ten bouquets, or one to ten with a first bouquet not at 0.15.
				// Otherwise it uses 0.07.
				if(m_hundredFlowersList.Count>10||(m_hundredFlowersList.Count<=10&&m_hundredFlowersList.Count!=0&&m_hundredFlowersList[0].transform.localScale.x!=0.15f))
				iTween.ScaleTo(m_onePetalList[i],iTween.Hash("x",0.023f,"y",0.023f,"time",0.5f,"easeType","linear"));
				else
				iTween.ScaleTo(m_onePetalList[i],iTween.Hash("x",0.07f,"y",0.07f,"time",0.5f,"easeType","linear"));
				// 0.01 s per petal staggers the flight, so 50 petals take about 0.5 s to launch.
				yield return new WaitForSeconds(0.01f);
			}
			// Lets the last 0.5 s tweens land before the empty slots are shown.
			yield return new WaitForSeconds(0.5f);
			//创建花托
			for(int j =m_onePetalList.Count/10;j<10;j++)
			{
				// The empty slots start at index count: group count/10 starts at slot count%10 and
				// later groups light all ten. So 37 petals light petal3 slots 7 to 9 and groups 4
				// to 9, and zero petals light all 100 slots.
				if(j ==m_onePetalList.Count/10&&m_onePetalList.Count%10!=0)
				{
					for(int i=m_onePetalList.Count%10;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(true);
					}
				}
				else
				{
					for(int i=0;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(true);
					}
				}
			}
			// The same slot set goes off, on, off, on, off at 0.1 s intervals, so the empty places
			// blink three times and end hidden.
			yield return new WaitForSeconds(0.1f);
			for(int j =m_onePetalList.Count/10;j<10;j++)
			{

				if(j ==m_onePetalList.Count/10&&m_onePetalList.Count%10!=0)
				{
					for(int i=m_onePetalList.Count%10;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(false);
					}
				}
				else
				{
					for(int i=0;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(false);
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
			for(int j =m_onePetalList.Count/10;j<10;j++)
			{
				if(j ==m_onePetalList.Count/10&&m_onePetalList.Count%10!=0)
				{
					for(int i=m_onePetalList.Count%10;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(true);
					}
				}
				else
				{
					for(int i=0;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(true);
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
			for(int j =m_onePetalList.Count/10;j<10;j++)
			{
				if(j ==m_onePetalList.Count/10&&m_onePetalList.Count%10!=0)
				{
					for(int i=m_onePetalList.Count%10;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(false);
					}
				}
				else
				{
					for(int i=0;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(false);
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
			for(int j =m_onePetalList.Count/10;j<10;j++)
			{
				if(j ==m_onePetalList.Count/10&&m_onePetalList.Count%10!=0)
				{
					for(int i=m_onePetalList.Count%10;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(true);
					}
				}
				else
				{
					for(int i=0;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(true);
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
			
			for(int j =m_onePetalList.Count/10;j<10;j++)
			{
				if(j ==m_onePetalList.Count/10&&m_onePetalList.Count%10!=0)
				{
					for(int i=m_onePetalList.Count%10;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(false);
					}
				}
				else
				{
					for(int i=0;i<10;i++)
					{
						m_hundredPetals.transform.Find("petal"+j).Find(i.ToString()).gameObject.SetActive(false);
					}
				}
			}
			
			//花瓣移回原来的位置
			for(int i=0;i<m_onePetalList.Count;i++)
			{
				// The saved values still line up with the petals, because the list is not changed
				// during the preview.
				iTween.MoveTo(m_onePetalList[i],iTween.Hash("x",m_tempOnePetalPos[i].x,"y",m_tempOnePetalPos[i].y,"time",0.5f,"easeType","linear"));
				iTween.RotateTo(m_onePetalList[i],iTween.Hash("z",m_tempOnePetalEul[i].z,"time",0.5f,"easeType","linear"));
				// The preview bouquet is destroyed in the same frame these return tweens start,
				// without waiting for them.
				iTween.ScaleTo(m_onePetalList[i],iTween.Hash("x",m_tempOnePetalScale[i].x,"y",m_tempOnePetalScale[i].y,"time",0.5f,"easeType","linear"));
			}
			//销毁花朵
			Destroy(m_hundredPetals);
		}
	}
}

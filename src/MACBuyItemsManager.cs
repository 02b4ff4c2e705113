/*
 * Runs a shopping exercise over seven rounds. Each round shows a shop item with its price, lays
 * out coins worth the price times a hidden quantity, and lets the player choose a count on one of
 * six value cells named "0" to "5" or on the slot object renamed "T110". Start loads prefabs,
 * draws every round's quantity and item index up front, then has BuildSectionUI build the scene
 * for m_currentTest; Initinterface turns the total into coin clones and CoinPosion places them.
 * MouseActions sends hovers and clicks, directly on desktop or through iOSMouseActions with a
 * confirm button on tablets, to Estiction or Estiction1. Those show the answer with robot clones
 * and, one second later via Invoke, reach PassY or PassN and then Finish. NewTest destroys every
 * instance and empties the lists so BuildSectionUI can rebuild from scratch, and m_duringAnimation
 * blocks input from a commit until that rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MACBuyItemsManager : SectionManager 
{
	
	/// <summary>
	/// Template for the six RR10 clones that preview a count on the value cells. BuildSectionUI
	/// parents m_text1, m_text2 and the round's shop item under it before cloning, so every clone
	/// carries its own copies of them.
	/// </summary>
	private GameObject m_robot0;             //买家
	/// <summary>
	/// Template for the RR11 clones that Estiction uses for robots within the quantity and
	/// RobotMove1 slides away. BuildSectionUI also moves this original onto m_rbb's position.
	/// </summary>
	private GameObject m_robot1;             //钱数
	/// <summary>
	/// Template for the RR12 clones that Estiction uses for picks beyond the round's quantity.
	/// </summary>
	private GameObject m_robot2;             //钱不够
	
	/// <summary>
	/// Its children, in sibling order, become m_listCoin1, the coin templates used on even-numbered
	/// rounds.
	/// </summary>
	private GameObject m_coin1;             //存硬币容器
	/// <summary>
	/// Its children become m_listCoin2, the coin templates used on odd-numbered rounds.
	/// </summary>
	private GameObject m_coin2;             //存硬币容器
	private GameObject m_text1;             //价格
	private GameObject m_text2;             //元
	private GameObject m_text3;             //价格
	private GameObject m_text4;             //元
	private GameObject m_text5;             //价格
	private GameObject m_text6;             //元
	private GameObject m_text7;
	private Vector2 m_vec2;		
	/// <summary>
	/// Last value cell hovered in tablet mode. It is cleared when the slot is hovered, so the
	/// confirm button commits only the most recent choice.
	/// </summary>
	private GameObject m_obj2;

	/// <summary>
	/// Slot hovered last in tablet mode. It is cleared when a value cell is hovered.
	/// </summary>
	private GameObject m_obj3;

	private GameObject m_back;               //背景
	private GameObject m_coinBorder;         //硬币容器
	private GameObject m_border13;           //边框 
	private GameObject m_shop;               //存货物品
	private GameObject m_paper;              //小票纸
	
	/// <summary>
	/// Renamed T110 in BuildSectionUI, and both mouse handlers recognise it only by that name. Its
	/// first child is shown while it is hovered.
	/// </summary>
	private GameObject m_0000;               //投币口
	/// <summary>
	/// Its position is also where m_robot1 and the round's item are shown.
	/// </summary>
	private GameObject m_rbb;                //数值行
	/// <summary>
	/// Last value cell instantiated. Previews and answers use its sprite width as the cell spacing,
	/// so it must exist before any hover.
	/// </summary>
	private GameObject m_rbbb;               //数值栏
	private GameObject m_obj;                //货物
	
	/// <summary>
	/// Coin clones that make up the round's total. Initinterface fills this list and CoinPosion
	/// lays it out.
	/// </summary>
	private List<UnityEngine.GameObject> m_listallcoin = new List<UnityEngine.GameObject>();     //存实例出来的物体
	/// <summary>
	/// Quantity for each round, from 1 to 6, indexed by m_currentTest. The correct pick is the
	/// value cell whose name is this quantity minus one.
	/// </summary>
	private List<int> m_listCoinNumber = new List<int>();        //存硬币的实际数量
	/// <summary>
	/// Item index for each round, from 0 to 15, into m_listShop.
	/// </summary>
	private List<int> m_listShopNumber = new List<int>();         //用一个随机数储存一个物品在存货物品列表里面的位置
	
	//货币栏里面容器总的列表
	private List<GameObject> m_listRbb = new List<GameObject>();
	//投币口放货币的列表
	private List<GameObject> m_listCoin1 = new List<GameObject>();
	//放找钱的硬币列表
	private List<GameObject> m_listCoin2 = new List<GameObject>();
	//买家放钱的列表
	private List<GameObject> m_listRobot = new List<GameObject>();
	//买家放钱总额的列表
	private List<GameObject> m_listRobot1 = new List<GameObject>();
	//买家钱不够的列表
	private List<GameObject> m_listRobot2 = new List<GameObject>();
	
	/// <summary>
	/// Children of the shop instance in sibling order. Each child's name must parse as a price.
	/// </summary>
	private List<GameObject> m_listShop = new List<GameObject>();            //存实例商店里面出来的物体
	
	
	private List <string> m_listCoinName = new List <string>();
	
	private List <string> m_listCoinName1 = new List <string>();
	/// <summary>
	/// Most recently drawn quantity. m_shopcount1 keeps the previous draw so that neighbouring
	/// rounds differ.
	/// </summary>
	private int m_shopcount;
	private int m_shopcount1;
	
	private int m_shopItemIndex=100;                 //存贮随机数
	/// <summary>
	/// Starts at 100, outside the 0 to 15 draw range, so the first item draw is never rejected as a
	/// repeat. The quantity check likewise starts at 0, outside 1 to 6.
	/// </summary>
	private int m_lastShopItemIndex=100;
	
	/// <summary>
	/// Price text built from the item's name plus 元, for example "1.25元". NewTest sets it back to
	/// null, and Initinterface sets it again.
	/// </summary>
	private string m_strText;
	private int m_click=0;
	
	private bool m_moving;
	private int m_currentTest;
	/// <summary>
	/// Set by PassY or PassN and read by Finish to choose between the success and failure updates.
	/// </summary>
	private bool m_currentTestIsCorrect;                            //当前的题是否成功回答
	
	/// <summary>
	/// Set when an answer is committed. MouseActions then ignores every event, the redo button
	/// included, until NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;                     //是否播放动画

	//---------------------------------------------------------------- AssetBundle
	private int m_currentLevel;
	/// <summary>
	/// Number of rounds. InitGameVariables draws this many entries per list, and Finish divides by
	/// it for the success rate.
	/// </summary>
	private int m_maxTest=7;
	//机器人预置
	private GameObject m_robot0Prefabs;
	private GameObject m_robot1Prefabs;
	private GameObject m_robot2Prefabs;
	//当前价格和元的预置
	private GameObject m_textPrefabs;
	//商店预置
	private GameObject m_shopPrefabs;
	//小票纸预置
	private GameObject m_paperPrefabs;
	//投币口里面铺了元的赏有硬币的那个预置
	private GameObject m_0000Prefabs;
	//背景图片预置
	private GameObject m_backPrefabs;
	//投币口预置
	private GameObject m_coinBorderPrefabs;
	//边框预置
	private GameObject m_border13Prefabs;
	//货币行预置
	private GameObject m_rbbPrefabs;
	//和数值栏预置
	private GameObject m_rbbbPrefabs;
	//实例硬币
	private GameObject m_coin1Prefabs;
	private GameObject m_coin2Prefabs;
	
	
	
	// Use this for initialization
	void Start () {
		
		// Order matters here. The prefabs must be loaded before InitAllfont edits m_textPrefabs,
		// and the per-round lists and m_currentTest must be set before BuildSectionUI indexes
		// them.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//加载assetBundle
	protected override void LoadAssetBundle() {
		//背景
		m_backPrefabs = (GameObject)p_assetBundle.LoadAsset("BG_section1_bj");

		//投币口
		m_coinBorderPrefabs = (GameObject)p_assetBundle.LoadAsset("section1_coinBorder");
		//边框
		m_border13Prefabs =(GameObject)p_assetBundle.LoadAsset("section1_border");
		//存货物品
		m_shopPrefabs = (GameObject)p_assetBundle.LoadAsset("section1_shop");
		//投币孔
		m_0000Prefabs = (GameObject)p_assetBundle.LoadAsset("section1_0");
		
		//机器人
		m_robot0Prefabs = (GameObject)p_assetBundle.LoadAsset("section1_robot0");
		//机器人
		m_robot1Prefabs = (GameObject)p_assetBundle.LoadAsset("section1_robot1");
		//机器人
		m_robot2Prefabs = (GameObject)p_assetBundle.LoadAsset("section1_robot2");
		
		//文字
		m_textPrefabs = (GameObject)p_assetBundle.LoadAsset("section1_text");
		
		
		//货币行
		m_rbbPrefabs = (GameObject)p_assetBundle.LoadAsset("section1_1");
		//货币1
		m_rbbbPrefabs=(GameObject)p_assetBundle.LoadAsset("section1_2");
		
		
		
		
		
		//硬币
		m_coin1Prefabs=(GameObject)p_assetBundle.LoadAsset("section1_coin1");
		// Each load is cast to GameObject, so an asset of another type throws InvalidCastException
		// here. A missing asset stays null and only fails when it is instantiated.
		m_coin2Prefabs=(GameObject)p_assetBundle.LoadAsset("section1_coin2");
		
	}
	
	//初始化游戏中的变量
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		p_player.transform.position = new Vector2(-3.72f,7.99f);
		
		
		//在循环内产生随机数
		for (int i=0;i<m_maxTest;i++)
		{
			// Random.Range with ints excludes the upper bound, so quantities run from 1 to 6. A
			// draw equal to the previous round's is retried: if round one got 4, a draw of 4 for
			// round two is rejected and the next draw, say 2, is kept.
			do{
				m_shopcount=UnityEngine.Random.Range (1,7);
				} while (m_shopcount1==m_shopcount);                               //如果第n-1个随机数等于第n个随机数，则重新生成第n个随机数	
			m_shopcount1=m_shopcount;
			m_listCoinNumber.Add(m_shopcount);
			
			// Item indices run from 0 to 15, so the shop prefab needs at least 16 children.
			// Repeats are only barred between neighbouring rounds, so an item can come back later.
			do{
				m_shopItemIndex=UnityEngine.Random.Range (0,16);
				} while (m_lastShopItemIndex==m_shopItemIndex);                              			
			m_lastShopItemIndex=m_shopItemIndex;
			m_listShopNumber.Add(m_lastShopItemIndex);	
		}
	}
	
	//商店实例
	void SShop()
	{
		// Placed at (100, 100), off screen. Children are read in sibling order, so reordering them
		// in the prefab changes which item an index picks.
		m_shop = Instantiate(m_shopPrefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0));
		for (int i=0;i<m_shop.transform.childCount;i++)	
		{
			m_listShop.Add(m_shop.transform.GetChild (i).gameObject);	
		}		
	}
	
	//创建界面
	//将背景,投币口,里面的边框生成出来
	protected override void BuildSectionUI() {
		
		p_beaconLeft.transform.position = new Vector2(-12f,0);
		
		//商店
		SShop();
		//背景图片
		m_back = Instantiate (m_backPrefabs, new Vector2(0, 0),Quaternion.Euler(0,0,0));
		//投币口
		m_coinBorder = Instantiate (m_coinBorderPrefabs, new Vector2(-1.24f, 3f),Quaternion.Euler(0,0,0));  
		
		//数值行
		m_rbb = Instantiate (m_rbbPrefabs, new Vector2(6.51f, 3f),Quaternion.Euler(0,0,0));   
		//投币孔
		m_0000 = Instantiate (m_0000Prefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0));
		// Both mouse handlers identify the slot only by this name.
		m_0000.name="T110";
		
		//实例出来硬币
		m_coin1 = Instantiate(m_coin1Prefabs, new Vector2(100f, 100f),Quaternion.identity);
		// Each child becomes a coin template by position. Initinterface uses index 5 for each
		// whole unit, 4 for five tenths, 3 for each remaining tenth, and 0 or 1 for hundredths.
		for (int i=0;i<m_coin1.transform.childCount;i++)	
		{
			m_listCoin1.Add(m_coin1.transform.GetChild (i).gameObject);	
		}
		
		m_coin2 = Instantiate(m_coin2Prefabs, new Vector2(100f, 100f),Quaternion.identity);
		for (int i=0;i<m_coin2.transform.childCount;i++)	
		{
			m_listCoin2.Add(m_coin2.transform.GetChild (i).gameObject);	
		}
		
		//创建购物的机器人
		m_robot0 = Instantiate (m_robot0Prefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0)); 
		
		//创建放钱的机器人
		m_robot1 = Instantiate (m_robot1Prefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0)); 
		
		//创建钱不够的机器人
		m_robot2 = Instantiate (m_robot2Prefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0)); 
		//当前价格
		m_text1 = Instantiate(m_textPrefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0));
		//元
		m_text2 = Instantiate(m_textPrefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0));
		//总共
		m_text3 = Instantiate(m_textPrefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0));
		//元
		m_text4 = Instantiate(m_textPrefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0));
		//找
		m_text5 = Instantiate(m_textPrefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0));
		//元
		m_text6 = Instantiate(m_textPrefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0));
		//余额
		m_text7 = Instantiate(m_textPrefabs, new Vector2(100f, 100f),Quaternion.Euler(0,0,0));
		m_text1.GetComponent<TextMesh>().text = "0.00元";
		m_text3.GetComponent<TextMesh>().text = "0.00元";
		m_text5.GetComponent<TextMesh>().text ="0.00元";
		m_text2.GetComponent<TextMesh>().text = "0.00元";
		m_text4.GetComponent<TextMesh>().text = "0.00元";
		m_text6.GetComponent<TextMesh>().text = "0.00元";
		
		//设置文字的父级
		m_text1.transform.parent = m_robot0.transform;
		// Positioned in world space before parenting, so the text keeps a 1.8 offset above the
		// robot as the robot moves; its renderer is then hidden. m_text4 and m_text6 get the same
		// treatment.
		m_text2.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y+1.8f);
		m_text2.transform.parent = m_robot0.transform;
		m_text2.GetComponent<MeshRenderer>().enabled = false;
		
		m_text3.transform.parent = m_robot1.transform;
		m_text4.transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y+1.8f);
		m_text4.transform.parent = m_robot1.transform;
		m_text4.GetComponent<MeshRenderer>().enabled = false;
		
		m_text5.transform.parent = m_robot2.transform;
		m_text6.transform.position = new Vector2(m_robot2.transform.position.x,m_robot2.transform.position.y+1.8f);
		m_text6.transform.parent = m_robot2.transform;
		m_text6.GetComponent<MeshRenderer>().enabled = false;
		
		//让机器人的商店里面不显示0元,有召唤的时候用来调整商店的位置
		m_listShop[m_listShopNumber[m_currentTest]].transform.GetChild(2).transform.localScale = new Vector3(1.15f,1.15f,1.15f);
		m_listShop[m_listShopNumber[m_currentTest]].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled =false;
		//让对应的商店跑位
		m_listShop[m_listShopNumber[m_currentTest]].transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y-0.6f);
		m_listShop[m_listShopNumber[m_currentTest]].transform.parent = m_robot0.transform;



		m_text1.transform.position = new Vector2(m_robot0.transform.position.x,m_robot0.transform.position.y-1.2f);
		m_text1.GetComponent<TextMesh>().fontSize = 30;
		m_text2.GetComponent<TextMesh>().fontSize = 20;
		m_text3.transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y-1.1f);
		m_text3.GetComponent<TextMesh>().fontSize = 30;
		m_text4.GetComponent<TextMesh>().fontSize = 20;
		m_text5.transform.position = new Vector2(m_robot2.transform.position.x,m_robot2.transform.position.y-1.2f);
		m_text5.GetComponent<TextMesh>().fontSize = 30;
		m_text6.GetComponent<TextMesh>().fontSize = 20;
		
		m_text1.GetComponent<TextMesh>().text =m_strText;
		m_text3.GetComponent<TextMesh>().text =m_strText;
		m_text5.GetComponent<TextMesh>().text =m_strText;
		
		
		
		// Makes six cells and six clones of each robot, one per answer from 1 to 6. The cells are
		// named "0" to "5", and both mouse handlers parse those names back into an index.
		for(int j=0;j<6;j++)
		{
			//创建数值栏
			m_rbbbPrefabs.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			m_rbbb = Instantiate(m_rbbbPrefabs);
			m_rbbb.name = j+"";
			// m_listRbb[j] is the instance just added only because NewTest empties this list
			// before each rebuild.
			m_listRbb.Add(m_rbbb);
			// Cells form a row at y = -2.5 starting at x = -5, spaced by one cell's sprite width.
			// Previews and answers reuse this formula to line up with cell i.
			m_listRbb[j].transform.position = new Vector2(-5f+j*m_rbbb.GetComponent<SpriteRenderer>().bounds.size.x,-2.5f);
			m_listRbb[j].transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			
			//复制机器人
			GameObject m_robot0Clone = Instantiate(m_robot0);
			m_robot0Clone.name="RR10"+j;
			m_robot0Clone.GetComponent<BoxCollider2D>().enabled =false;
			m_listRobot.Add(m_robot0Clone);
	
			m_listRobot[j].transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			
			
			//复制机器人1
			GameObject m_robot1Clone = Instantiate(m_robot1);
			m_robot1Clone.name="RR11"+j;
			m_listRobot1.Add(m_robot1Clone);
			m_listRobot1[j].transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			
			//复制机器人2
			GameObject m_robot2Clone = Instantiate(m_robot2);
			m_robot2Clone.name="RR12"+j;
			m_listRobot2.Add(m_robot2Clone);
			m_listRobot2[j].transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			
			
			
		}
		// Robot clones start with their sprites on. The RR11 and RR12 clones stay hidden until
		// Estiction enables the ones it uses.
		for (int i=0;i<m_listRobot.Count;i++)
		{
			m_listRobot[i].GetComponent<SpriteRenderer>().enabled = true;
			m_listRobot2[i].GetComponent<SpriteRenderer>().enabled = false;
			m_listRobot1[i].GetComponent<SpriteRenderer>().enabled = false;
		}
		
		m_0000.transform.position = new Vector2(-7.1f,-2.6f);
		// The slot's first child stays hidden until the slot is entered.
		m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled =false;
		
		// m_robot1 is shown at the value row at full scale. The round's item, still parented to
		// m_robot0, is placed just below it with its first child visible again.
		m_robot1.transform.position = m_rbb.transform.position;
		m_robot1.transform.localScale = new Vector3(1f,1f,1f);
		//对应的商店现身
		m_listShop[m_listShopNumber[m_currentTest]].transform.position = new Vector2(m_robot1.transform.position.x,m_robot1.transform.position.y-0.42f);
		m_listShop[m_listShopNumber[m_currentTest]].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled =true;
		
		// Must run after the item is chosen and before CoinPosion, because it sets m_strText and
		// fills m_listallcoin.
		Initinterface();
		
		// Puts the price text on m_robot1's first child now that Initinterface has set it.
		m_robot1.transform.GetChild(0).GetComponent<TextMesh>().text =m_strText;
		m_robot1.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
		
		
		//初始化硬币的位置
		CoinPosion();
		
	}
	
	//初始化界面
	void Initinterface()
	{
		// The item's GameObject name is its price. double.Parse reads it with the current culture
		// and throws if the name is not a number.
		double aaa = double.Parse(m_listShop[m_listShopNumber[m_currentTest]].name);
		m_strText = m_listShop[m_listShopNumber[m_currentTest]].name+"元";
		
		
		//货币行的总数
		double bb = aaa*m_listCoinNumber[m_currentTest];
		// The total is split in whole fen, rounded, into whole units a, tenths b and hundredths c.
		// For price 1.25 and quantity 3 the total is 375 fen, giving a = 3, b = 7 and c = 5.
		int fen = Mathf.RoundToInt((float)(bb*100));
		int a = fen/100;
		int b = fen/10%10;
		float c = fen%10;
		// Coins are cloned from m_listCoin1 on even rounds and from m_listCoin2 on odd rounds, and
		// stay at the templates' spot until CoinPosion moves them. Continuing the example, 3.75
		// gives three index-5 coins, then for b = 7 one index-4 coin and two index-3 coins.
		for (int i=0;i<a;i++)
		{
			if(m_currentTest % 2 ==0)
			{
				//实例出来一
				GameObject m_coin1Clone = Instantiate(m_listCoin1[5].gameObject);
				m_listallcoin.Add(m_coin1Clone);
			}
			else
			{
				//实例出来一
				GameObject m_coin1Clone = Instantiate(m_listCoin2[5].gameObject);
				m_listallcoin.Add(m_coin1Clone);
			}
			
		}	
		if (b >=5){
			if (m_currentTest %2 ==0)
			{
				GameObject m_coin1Clone = Instantiate(m_listCoin1[4].gameObject);
				m_listallcoin.Add(m_coin1Clone);
			}
			else
			{
				GameObject m_coin1Clone = Instantiate(m_listCoin2[4].gameObject);
				m_listallcoin.Add(m_coin1Clone);
			}
			for (int i=0;i< b-5;i++)
			{
				if(m_currentTest % 2 ==0)
				{
					//实例出来零点一
					GameObject m_coin1Clone = Instantiate(m_listCoin1[3].gameObject);
					m_listallcoin.Add(m_coin1Clone);
				}
				else
				{
					//实例出来零点一
					GameObject m_coin1Clone = Instantiate(m_listCoin2[3].gameObject);
					m_listallcoin.Add(m_coin1Clone);
				}
				
			}
		}
		else 
		{
			for (int i=0;i< b;i++)
			{
				if(m_currentTest % 2 ==0)
				{
					//实例出来零点一
					GameObject m_coin1Clone = Instantiate(m_listCoin1[3].gameObject);
					m_listallcoin.Add(m_coin1Clone);
				}
				else
				{
					//实例出来零点一
					GameObject m_coin1Clone = Instantiate(m_listCoin2[3].gameObject);
					m_listallcoin.Add(m_coin1Clone);
				}
				
			}	
		}
		// For c of 5 or more, an even c such as 6 gives six index-1 coins, and an odd c such as 5
		// gives one index-0 coin plus four index-1 coins. The example's 375 fen therefore ends
		// with 3 + 1 + 2 + 1 + 4 = 11 coins.
		if ((int)c >= 5)
		{
			if ((int)c %2 == 0)
			{
				for (int i=0;i< (int)c;i++)
				{
					if(m_currentTest % 2 ==0)
					{
						GameObject m_coin1Clone = Instantiate(m_listCoin1[1].gameObject);
						m_listallcoin.Add(m_coin1Clone);
					}
					else
					{
						GameObject m_coin1Clone = Instantiate(m_listCoin2[1].gameObject);
						m_listallcoin.Add(m_coin1Clone);
					}
					
				}
			}
			else 
			{
				if(m_currentTest % 2 ==0)
				{
					GameObject m_coin1Clone = Instantiate(m_listCoin1[0].gameObject);
					m_listallcoin.Add(m_coin1Clone);
				}
				else
				{
					GameObject m_coin1Clone = Instantiate(m_listCoin2[0].gameObject);
					m_listallcoin.Add(m_coin1Clone);
				}
				for (int i=0;i< (int)c-1;i++)
				{
					if(m_currentTest % 2 ==0)
					{
						GameObject m_coin1Clone = Instantiate(m_listCoin1[1].gameObject);
						m_listallcoin.Add(m_coin1Clone);
					}
					else
					{
						GameObject m_coin1Clone = Instantiate(m_listCoin2[1].gameObject);
						m_listallcoin.Add(m_coin1Clone);
					}
					
				}
			}
		}
		
		else 
		{
			// Below 5, each hundredth is one index-0 coin, so c = 3 gives three.
			for (int i=0;i<(int)c;i++)
			{
				if(m_currentTest % 2 ==0)
				{
					GameObject m_coin1Clone = Instantiate(m_listCoin1[0].gameObject);
					m_listallcoin.Add(m_coin1Clone);
				}
				else
				{
					GameObject m_coin1Clone = Instantiate(m_listCoin2[0].gameObject);
					m_listallcoin.Add(m_coin1Clone);
				}
				
			}
		}
	}
	
	void CoinPosion()
	{
		// Up to 15 coins form one row at y = 3.1. More are split into a row of 15 at y = 4.03 and
		// the rest at y = 2.14. Either way x = -6.77 + 0.75 * position, so the example's 11 coins
		// span x = -6.77 to 0.73, and a 16th coin starts the lower row back at -6.77.
		if (m_listallcoin.Count>15)
		{
			for ( int i=0;i<m_listallcoin.Count;i++)
			{
				if (i<15)
				{
					m_listallcoin[i].transform.position = new Vector2(-6.77f+0.75f*i,4.03f);
				}
				else 
				{
					m_listallcoin[i].transform.position = new Vector2(-6.77f+0.75f*(i-15),2.14f);
				}
			}	
		}
		else 
		{
			for ( int i=0;i<m_listallcoin.Count;i++)
			{
				m_listallcoin[i].transform.position = new Vector2(-6.77f+0.75f*i,3.1f);
			}	
		}
	}
	
	//您在完成题目时可能会犯一个错误，例如，选择了一个错误的答案。
	//当您再次遇到这个题目时，必须清除玩家资源并允许您重新完成任务。
	private void RedoCurrentTest() {
		// NewTest rebuilds the same round because m_currentTest is unchanged. The per-round
		// quantity and item lists are kept, so the same question returns.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	//设置鼠标事件,当鼠标进入了出题区的时候,里面会产生对应的货物
	void iOSMouseActions (GameObject sender, string eventString) {
		// Every sender except the confirm button becomes m_obj, so a click on the button still
		// sees the previous target.
		if (sender != p_iOSConfirmButton)
		{
			m_obj = sender;
		}
		//鼠标在出题区进入触发事件的时候
		if (sender.name =="1"||sender.name=="2"||sender.name=="3"||sender.name=="4"||sender.name=="5"||sender.name=="0")
		{
			if (eventString == "enter")
			{
				//让另一个鼠标触发事件的信息为空
				m_obj3 = null;
				m_obj = sender;
				//让确认键可见
				ChangeiOSConfirmButton(true);
				
				// Hovering cell a first moves all robot clones off screen, then previews a + 1 of
				// them on cells 0 to a; cell "2" shows three.
				int a = int.Parse(m_obj.name);
				m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				for(int i=0;i<m_listRobot.Count;i++)
				{
					m_listRobot[i].transform.position = new Vector2(100,100);
				}
				for(int i=0;i<=a;i++)
				{
					m_listRobot[i].transform.position = new Vector2(-5f+i*m_rbbb.GetComponent<SpriteRenderer>().bounds.size.x,-2.5f);
				}
				// Remembered so the confirm button can commit this cell later.
				m_obj2 = m_obj;
			}
			
			
		}
		//鼠标在确认键进入触发的事件
		else if (sender.name =="T110")
		{
			if (eventString =="enter")
			{
				m_obj = sender;
				//让另一个鼠标触发事件的信息为空
				m_obj2 = null;
				ChangeiOSConfirmButton(true);
				for(int i=0;i<m_listRobot.Count;i++)
				{
					m_listRobot[i].transform.position = new Vector2(100,100);
				}
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				m_obj3 = m_obj;
			}
		}
		
		//鼠标在确认键进入触发事件的时候
		if (sender == p_iOSConfirmButton)
		{
			// The default "a" matches neither test below, so a null m_obj2 or m_obj3 commits
			// nothing.
			string	m_aa= "a";
			string	m_aa1= "a";
			//将出货区的鼠标引擎进入一次然后再到确认建的时候 赋值给m_aa
			if (m_obj2 !=null)
			{
				m_aa = m_obj2.name;
			}
			//将确认键的鼠标引擎进入一次然后再到确认建的时候 赋值给m_aa1
			if (m_obj3 !=null)
			{
				m_aa1 =m_obj3.name;
			}
			if (m_aa =="1"||m_aa =="2"||m_aa =="3"||m_aa =="4"||m_aa =="5"||m_aa =="0")
			{
				//出货区
				if (eventString == "down")
				{
					// The button is hidden and m_duringAnimation is set before the answer runs, so
					// no second commit can start until NewTest.
					ChangeiOSConfirmButton(false);
					m_duringAnimation = true;
					Estiction(m_obj2);
				}
			}
			//确认键
			if (m_aa1 == "T110")
			{
				if (eventString == "down")
				{
					ChangeiOSConfirmButton(false);
					m_duringAnimation = true;					
					Estiction1();
				}
			}
		}
	}
	
	
	//调用出货区的方法
	override protected void MouseActions (GameObject sender, string eventString) {
		
		//鼠标播放动画的时候触发不了事件
		if (m_duringAnimation)
		{
			return;
		}
		
		// Base handling runs only when no answer is animating. Everything after it also needs
		// p_blocked and m_moving to be false.
		base.MouseActions(sender,eventString);
		
		//动画播放时节点会变成红色框框
		if (p_blocked) {
			return;
		}
		
		//当物体在运动的时候鼠标是触发不了事件的
		if (m_moving)
		{
			return;
		}
		
		//按重做键重新开始当前题目
		if (sender == p_redo &&
		    eventString == "down") {
			// Redo is checked before the status-bar return below, which drops any sender whose
			// parent is the status bar.
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		
		//除了物体,其余背景图片都是触发不了事件的
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		
		//在ipad版的时候
		if (ResourceManager.Instance.isTablet)
		{
			// On tablets a choice needs a confirm tap. On desktop the click itself commits.
			iOSMouseActions(sender,eventString);	
		}
		//在键盘版的时候
		else 
		{
			//鼠标进入出题区的时候,这里可以触发输出的事件
			if (sender.name =="1"||sender.name=="2"||sender.name=="3"||sender.name=="4"||sender.name=="5"||sender.name=="0")
			{
				m_obj = sender;
				if (eventString == "enter")
				{
					int a = int.Parse(m_obj.name);
					m_0000.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					for(int i=0;i<m_listRobot.Count;i++)
					{
						m_listRobot[i].transform.position = new Vector2(100,100);
					}
					for(int i=0;i<=a;i++)
					{
						m_listRobot[i].transform.position = new Vector2(-5f+i*m_rbbb.GetComponent<SpriteRenderer>().bounds.size.x,-2.5f);
					}
				}
				if (eventString == "down")
				{
					m_duringAnimation = true;
					Estiction(m_obj);
				}
				if (eventString == "exit")
				{
					
					// Leaving a cell hides the preview, and leaving the slot hides its first
					// child.
					for(int i=0;i<m_listRobot.Count;i++)
					{
						m_listRobot[i].transform.position = new Vector2(100,100);
					}
				}
				
			}
			//按确认区触发事件
			else if (sender.name =="T110")
			{
				m_obj = sender;
				if (eventString =="enter")
				{
					for(int i=0;i<m_listRobot.Count;i++)
					{
						m_listRobot[i].transform.position = new Vector2(100,100);
					}
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				}
				if (eventString == "down")
				{
					m_duringAnimation = true;
					Estiction1();
				}
				if (eventString == "exit")
				{
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}
	}
	
	
	//点击出题区后机器人走的是方法
	void Estiction(GameObject obj) {
		//金额界面消失
		m_0000.transform.position = new Vector2(100,100);	
		//金额界面的数字栏消失
		for (int i=0;i<m_listRbb.Count;i++)
		{
			m_listRbb[i].transform.position = new Vector2(100,100);
		}
		//购物车消失
		for (int i=0;i<m_listRobot.Count;i++)
		{
			m_listRobot[i].transform.position = new Vector2(100,100);
		}
		//设置量符号
		int a = int.Parse(obj.name);
		// b is the count picked, so cell "0" means one robot. Comparing b with the round's
		// quantity selects one of three outcomes, each shown for a second before RobotMove1 or
		// PassN runs.
		int b = a+1;
		//判断机器人里面的硬币和机器人要购买的数量是否相等
		if (b == m_listCoinNumber[m_currentTest]) 
		{
			// Each robot clone's fourth child is moved just below its RR11 clone, has its own
			// first child shown, and is reparented. It then travels with that clone when the clone
			// is placed on cell i.
			for (int i=0;i<=a;i++)
			{
				m_listRobot1[i].GetComponent<SpriteRenderer>().enabled = true;
				m_listRobot[i].transform.GetChild(3).transform.position = new Vector2(m_listRobot1[i].transform.position.x,m_listRobot1[i].transform.position.y-0.4f);
				m_listRobot[i].transform.GetChild(3).transform.GetChild(0).GetComponent<SpriteRenderer>().enabled =true;
				m_listRobot[i].transform.GetChild(3).transform.parent = m_listRobot1[i].transform;
				m_listRobot1[i].transform.position = new Vector2(-5f+i*m_rbbb.GetComponent<SpriteRenderer>().bounds.size.x,-2.5f);
			}
			// Invoke finds RobotMove1 by its name, so renaming the method silently breaks this
			// call. The same holds for PassN and PassY.
			Invoke("RobotMove1",1f);
		}
		//机器人b没有降到m_listCoinNumber[m_currentTest]的时候
		else if (b < m_listCoinNumber[m_currentTest])
		{
			
			for (int i=0;i<=a;i++)
			{
				m_listRobot1[i].GetComponent<SpriteRenderer>().enabled = true;
				m_listRobot[i].transform.GetChild(3).transform.position = new Vector2(m_listRobot1[i].transform.position.x,m_listRobot1[i].transform.position.y-0.4f);
				m_listRobot[i].transform.GetChild(3).transform.GetChild(0).GetComponent<SpriteRenderer>().enabled =true;
				m_listRobot[i].transform.GetChild(3).transform.parent = m_listRobot1[i].transform;
				m_listRobot1[i].transform.position = new Vector2(-5f+i*m_rbbb.GetComponent<SpriteRenderer>().bounds.size.x,-2.5f);
			}
			// With a pick below the quantity, the missing robots at indices b to quantity - 1
			// reappear as plain clones on their cells. With quantity 4 and cell "1" (b = 2),
			// clones 2 and 3 show.
			for (int i=b;i<m_listCoinNumber[m_currentTest];i++)
			{
				m_listRobot[i].transform.position = new Vector2(-5f+i*m_rbbb.GetComponent<SpriteRenderer>().bounds.size.x,-2.5f);
			}
			Invoke("PassN",1f);
		}
		//机器人b超过m_listCoinNumber[m_currentTest]的时候
		else if (b > m_listCoinNumber[m_currentTest])
		{
			// With a pick above the quantity, the first quantity robots are shown as in a match.
			// The extra ones, at indices quantity to b - 1, go to RR12 clones with the child
			// placed 0.5 lower. Quantity 4 and cell "5" give four RR11 and two RR12.
			for (int i=0;i<m_listCoinNumber[m_currentTest];i++)
			{
				m_listRobot1[i].GetComponent<SpriteRenderer>().enabled = true;
				m_listRobot[i].transform.GetChild(3).transform.position = new Vector2(m_listRobot1[i].transform.position.x,m_listRobot1[i].transform.position.y-0.4f);
				m_listRobot[i].transform.GetChild(3).transform.GetChild(0).GetComponent<SpriteRenderer>().enabled =true;
				m_listRobot[i].transform.GetChild(3).transform.parent = m_listRobot1[i].transform;
				m_listRobot1[i].transform.position = new Vector2(-5f+i*m_rbbb.GetComponent<SpriteRenderer>().bounds.size.x,-2.5f);
			}
			for (int i=m_listCoinNumber[m_currentTest];i<b;i++)
			{
				m_listRobot2[i].GetComponent<SpriteRenderer>().enabled = true;
				m_listRobot[i].transform.GetChild(3).transform.position = new Vector2(m_listRobot2[i].transform.position.x,m_listRobot2[i].transform.position.y-0.5f);
				m_listRobot[i].transform.GetChild(3).transform.parent = m_listRobot2[i].transform;
				m_listRobot2[i].transform.position = new Vector2(-5f+i*m_rbbb.GetComponent<SpriteRenderer>().bounds.size.x,-2.5f);
			}
			Invoke("PassN",1f);
		}
		
	}
	
	//机器人走的方法
	void Estiction1() 
	{
		m_0000.transform.position = new Vector2(100,100);	
		for (int i=0;i<m_listRbb.Count;i++)
		{
			m_listRbb[i].transform.position = new Vector2(100,100);
		}
		// Choosing the slot counts as correct only when the quantity is 0. Otherwise that many
		// robot clones are shown on their cells and the round fails.
		if (m_listCoinNumber[m_currentTest]==0)
		{
			Invoke("RobotMove1",1f);
		}
		else 
		{
			for(int i=0;i<m_listCoinNumber[m_currentTest];i++)
			{
				m_listRobot[i].transform.position = new Vector2(-5f+i*m_rbbb.GetComponent<SpriteRenderer>().bounds.size.x,-2.5f);
			}
			Invoke("PassN",1f);
		}
	}
	
	//初始化文字
	void InitAllfont()
	{
		// This sets the font on the prefab before BuildSectionUI runs, so it reaches the texts
		// instantiated from it, in the first round and in the rebuilds done by NewTest.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	//制作新的题目
	override protected void NewTest() {
		//       destroy section instances
		
		Destroy(m_robot0);
		Destroy(m_robot1);
		Destroy(m_robot2);
		
		Destroy(m_text1);
		Destroy(m_text2);
		Destroy(m_text3);
		Destroy(m_text4);
		Destroy(m_text5);
		Destroy(m_text6);
		Destroy(m_text7);
		
		Destroy(m_shop);
		Destroy(m_paper);
		
		Destroy(m_0000);
		
		Destroy(m_rbb);
		Destroy(m_rbbb);
		Destroy(m_border13);
		Destroy(m_coin1);
		Destroy(m_coin2);
		Destroy(m_back);
		Destroy(m_coinBorder);
		// DesstroyList also empties each list, which BuildSectionUI needs because it indexes
		// m_listShop, m_listCoin1, m_listCoin2 and m_listRbb from zero.
		DesstroyList(m_listallcoin);
		DesstroyList(m_listCoin1);
		DesstroyList(m_listCoin2);
		DesstroyList(m_listShop);
		DesstroyList(m_listRobot);
		DesstroyList(m_listRobot1);
		DesstroyList(m_listRobot2);
		DesstroyList(m_listRbb);
		m_listCoinName.Clear ();
		m_listCoinName1.Clear ();
	
		// Clearing m_duringAnimation here is what re-enables input after an answer.
		m_moving = false;
		m_duringAnimation = false;
		m_click = 0;
		// These draw fields are reset, but the per-round quantity and item lists are kept, so the
		// rebuild uses the entries already drawn for m_currentTest.
		m_shopItemIndex = 100;                                 
		m_lastShopItemIndex = 100;
		m_strText = null;
		m_click = 0;
		// Rebuilds for the current m_currentTest, which Finish advances after a correct answer.
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	
	//清除所有内存
	void DesstroyList (List<GameObject> list)
	{
		// Destroy is deferred until after the current frame's update, so the objects still exist
		// briefly while the list is emptied at once.
		for (int i=0;i<list.Count;i++)
		{
			Destroy (list[i]);
		}
		list.Clear ();
	}
	//如果出错或者失败就调用这个方法
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
		
	}
	
	 void StartAnimation() {
		
	}
	
	void Finish () 
	{
		// Only a correct answer advances m_currentTest, so a failed round keeps its index. The
		// rate is rounds done over m_maxTest, so after the third correct round it is 3 / 7 ≈ 0.43.
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			float successRate = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(successRate);
		}
		else 
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure ();
		}
	}
	
	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
	//机器人走的方法
	void RobotMove1()
	{
		for (int i=0;i<m_listRobot1.Count;i++)
		{
			// Every RR11 clone is tweened to x = 10 at speed 5. PassY is timed by Invoke rather
			// than by the tween, so a clone starting at x = -5 needs 3 seconds and is still moving
			// when Finish runs.
			iTween.MoveTo(m_listRobot1[i].gameObject,iTween.Hash("x",10,"speed",5,"easetype", iTween.EaseType.linear));
		}
		Invoke("PassY",1f);
	
	}
	
	/// <summary>
	/// Success path, reached only through RobotMove1.
	/// </summary>
	void PassY()
	{ 
		//p_playerDef的位置
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		//当前题目是对的
		m_currentTestIsCorrect = true;
		Finish();
	}
	
	/// <summary>
	/// Failure path. Like PassY it moves the player, and it also places p_beaconMiddle before
	/// Finish records the failure.
	/// </summary>
	void PassN()
	{
		//p_playerDef的位置
		p_player.transform.position = new Vector2(-8.62f,-2.88f);
		//边界的位置
		p_beaconMiddle.transform.position = new Vector2(-5.5f,0f);
		//当前题目是错的
		m_currentTestIsCorrect = false;
		Finish();
	}
	
}

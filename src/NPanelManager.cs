/*
 * Drives UI panels through static queues and flags that OnUpdate applies on Unity's Update,
 * handling at most one queued show and one queued hide per call. A stack holds retained top
 * panels: showTopPanel pushes onto it and records the previous and pre-previous tops, and OnUpdate
 * then hides the previous one or pushes it back in z, and shows or refreshes the new top. Panels
 * are cached by name in panelBuff, filled from uiPanelRoot's children in Start and by cloning
 * resources in getPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class NPanelManager : MonoBehaviour {
    
    public Transform uiPanelRoot;
    public string panelPath ;
    
    public static NPanelManager self;
    public NPanelManager()
    {
        self=this;
    }
    
    public static Hashtable  showingPanels = new Hashtable();
    public static Queue<NAbsPanel> seaShowPanel = new Queue<NAbsPanel> ();
    public static bool isShowPanel = false;
    public static bool isHidePanel = false;
    public static Queue<NAbsPanel> seaHidePanel = new Queue<NAbsPanel> ();
    public static Stack<NAbsPanel> panelRetainLayer = new Stack<NAbsPanel> ();
    public static bool isShowTopPanel = false;
    public static NAbsPanel topPanel = null;
    public static NAbsPanel oldPanel = null;
    public static NAbsPanel oldoldPanel = null;
    public static bool isShowPrePanel = false;

    public static Hashtable panelBuff = new Hashtable ();
    
    public static void showPanel ( NAbsPanel panel){
        
        seaShowPanel.Enqueue(panel);
        isShowPanel = true;
    }
    
    public static void hidePanel(NAbsPanel panel){
        seaHidePanel.Enqueue(panel);
        isHidePanel = true;
    }
    /// <summary>
    /// Without isRetainCurr the current top is popped off, so closing the new panel later returns
    /// to the one below it; with it, the current top stays underneath. isShowCurr keeps the
    /// previous panel visible behind the new one instead of hiding it.
    /// </summary>
    public static void showTopPanel(NAbsPanel panel,bool isRetainCurr,bool isShowCurr = false)
    {
        
        isShowPrePanel=isShowCurr;
        oldoldPanel = oldPanel;
        if (panelRetainLayer.Count > 0)
        {
            if(!isRetainCurr)
            {
            oldPanel=panelRetainLayer.Pop();
            }else{
                oldPanel=panelRetainLayer.Peek();
            }
        } else {
            oldPanel = null;
        }
        panelRetainLayer.Push(panel);
        topPanel = panel;
        isShowTopPanel = true;
    }
    
    public static void showTopPanel(NAbsPanel panel)
    {
        showTopPanel(panel,false,false);
    }
    
    public static void hideTopPanel ()
    {
    	// Queues the current top for hiding; if another panel remains underneath, OnUpdate is
    	// flagged to show or refresh it as the new top.
    	if (panelRetainLayer.Count > 0) {
            seaHidePanel.Enqueue(panelRetainLayer.Pop());
            isHidePanel = true;
        }
        if (panelRetainLayer.Count > 0) {
            isShowTopPanel = true;
        }
        
        oldPanel = oldoldPanel;
        oldoldPanel = null;
    }
    /// <summary>
    /// Calls OnUpdate directly so the hide and the top-panel change are applied without waiting for
    /// the next frame.
    /// </summary>
    public static void hideTopPanelImmed(){
        hideTopPanel();
        OnUpdate();
    }
    public static void hideAllPanel()
    {
        // The count is taken once because each call pops the stack; with 3 retained panels the
        // loop runs 3 times and empties it.
        int i=panelRetainLayer.Count;
        for(int j=0;j<i;j++){
            hideTopPanelImmed();
        }
    }
    public static void OnUpdate()
    {
        // Only one panel per queue is handled per call, and the flag is set again while items
        // remain, so 3 queued shows take 3 updates.
        if (isShowPanel)
        {
            isShowPanel = false;
            NAbsPanel el = seaShowPanel.Dequeue();
            if (el != null) {
                el.showPanel();
            }
            if (seaShowPanel.Count > 0)
            {
                isShowPanel = true;
            }
        }
        if (isHidePanel)
        {
            isHidePanel = false;
            NAbsPanel el = seaHidePanel.Dequeue();
            if (el != null)
            {
                el.hidePanel();
            }
            if (seaHidePanel.Count > 0)
            {
                isHidePanel = true;
            }
        }
        if (isShowTopPanel)
        {
            isShowTopPanel = false;
            // If the previous panel is not kept visible it is hidden and any pre-previous panel
            // moves to z -50 as the new oldPanel; otherwise the previous panel moves to z -50 and
            // the pre-previous one to z 0.
            if ((oldPanel != null)) {
                if(!isShowPrePanel){
                    oldPanel.hidePanel();
                    if(oldoldPanel!=null)
                    {
                        Vector3 a=oldoldPanel.transform.localPosition;
                        a.z=-50;
                        oldoldPanel.transform.localPosition=a;
                        oldPanel=oldoldPanel;
                        oldoldPanel=null;
                    }
                }else{
                    Vector3 v=oldPanel.transform.localPosition;
                    v.z=-50f;
                    oldPanel.transform.localPosition=v;
                    if(oldoldPanel!=null)
                    {
                        v=oldoldPanel.transform.localPosition;
                        v.z=0f;
                        oldoldPanel.transform.localPosition=v;
                    }
                }
            }

            // The new top goes to z -200, in front of the -50 and 0 layers, and is shown if
            // inactive or refreshed if already active.
            if (panelRetainLayer.Count > 0)
            {
                topPanel = panelRetainLayer.Peek();
                if ((topPanel != null)) {
                    Vector3 p = topPanel.transform.localPosition;
                    p.z = -200;
                    topPanel.transform.localPosition = p;
                    if (!topPanel.isActive)
                    {
                        topPanel.showPanel();
                    }
                    else
                    {
                        topPanel.refreshPanel();
                    }
                }
            }

        }

    }

    void Update()
    {
        OnUpdate();
    }
    void Start()
    {
        
        // Registers each child of uiPanelRoot that has an NAbsPanel under its name, so getPanel
        // finds it without cloning.
        for(int i=0;i<uiPanelRoot.GetChildCount();i++)
        {
            NAbsPanel la= uiPanelRoot.GetChild(i).GetComponent<NAbsPanel>();
            if(la!=null)
            {
                panelBuff[la.name]=la;
            }
        }
    }
    public static NAbsPanel getPanel(string pName)
    {
        // A Hashtable lookup of a missing name yields null, so an unknown name falls through to
        // loading.
        if(panelBuff[pName] !=null)
        {
            return (NAbsPanel)panelBuff[pName];
        }
        // Clones the resource at panelPath plus the name and parents it under uiPanelRoot with
        // zero position and rotation and unit scale; result stays null if the clone fails.
        GameObject go = Utl.cloneRes(self.panelPath+pName);
            NAbsPanel result=null;
            if (go != null) {
                go.transform.parent = self.uiPanelRoot;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = pName;
				result=go.GetComponent<NAbsPanel>();
                panelBuff[pName] = result;
            }
            return result;
    }
}

/*
 * Only registers its instance in self; every view step comes from UIBuiding.
 */
using UnityEngine;

/** 
    加工厂
    
**/
public class UILaboratory : UIBuiding {

    //因要隔行管理一些状态数据，所以只写一个本类实例
    public static UILaboratory self;


    public UILaboratory(){
        self = this;
    }

}

/*
 * Sorts mail, chat, attack-mail, leaderboard and alliance-member records through one IComparer.
 * The object overload dispatches only when both arguments are the same listed type, and otherwise
 * reports them as equal. The typed overloads put timed records newest first, with the id as
 * tiebreak. They rank NTopUser and StAllianceMember by their top field in ascending,
 * case-insensitive order.
 */
using System.Collections;
using System.Collections.Generic;
using CocService;

public class SortObj: IComparer {
    
    public SortObj()
    {
    }
    
    /// <summary>
    /// A mixed pair, such as an NMail against an NChat, or any unlisted type returns 0, so such
    /// items get no defined relative order.
    /// </summary>
    public int Compare(object o1, object o2)
    {
        if (o1 is NMail && o2 is NMail) {
            // The cast selects the typed overload at compile time, so this is not a recursive call
            // into the object version.
            return Compare((NMail)o1, (NMail)o2);
        } else if (o1 is NChat && o2 is NChat) {
            return Compare((NChat)o1, (NChat)o2);
        } else if (o1 is StAttackMail && o2 is StAttackMail) {
            return Compare((StAttackMail)o1, (StAttackMail)o2);
        } else if (o1 is NTopUser && o2 is NTopUser) {
            return Compare((NTopUser)o1, (NTopUser)o2);
        } else if (o1 is StAllianceMember && o2 is StAllianceMember) {
            return Compare((StAllianceMember)o1, (StAllianceMember)o2);
        } else {
            return 0;
        }
    }
    
    /// <summary>
    /// Newer createTime sorts first, then the higher emid. Equal pairs return 0, null pairs 1.
    /// </summary>
    public int Compare(StAttackMail o1, StAttackMail o2)
    {
        if (o1 != null && o2 != null) {
            if (o1.createTime > o2.createTime) {
                return -1;
            } else if (o1.createTime < o2.createTime) {
                return 1;            
            }
            
            if (o1.emid > o2.emid) {
                return -1;
            } else if (o1.emid < o2.emid) {
                return 1;
            }
            return 0;
        }
        
        return 1;
    }
    
    /// <summary>
    /// Same ordering as the attack-mail overload but keyed on createDate and id: createDate 50
    /// against 40 returns -1, and equal dates with ids 9 and 3 also return -1.
    /// </summary>
    public int Compare(NMail o1, NMail o2)
    {
        if (o1 != null && o2 != null) {
            if (o1.createDate > o2.createDate) {
                return -1;
            } else if (o1.createDate < o2.createDate) {
                return 1;            
            }
            
            if (o1.id > o2.id) {
                return -1;
            } else if (o1.id < o2.id) {
                return 1;
            }
            return 0;
        }
        
        return 1;
    }
    
    public int Compare(NChat o1, NChat o2)
    {
        if (o1 != null && o2 != null) {
            if (o1.createDate > o2.createDate) {
                return -1;
            } else if (o1.createDate < o2.createDate) {
                return 1;            
            }
            
            if (o1.id > o2.id) {
                return -1;
            } else if (o1.id < o2.id) {
                return 1;
            }
            return 0;
        }
        
        return 1;
    }
    
    public int Compare(NTopUser o1, NTopUser o2)
    {
        if (o1 != null && o2 != null) {
            // CaseInsensitiveComparer orders top ascending, so string values "abc" and "ABD" give
            // a negative result. Unlike the timed overloads, a null argument here gives 0.
            return new CaseInsensitiveComparer().Compare(o1.top, o2.top);
        }
        
        return 0;
    }
    
    public int Compare(StAllianceMember o1, StAllianceMember o2)
    {
        if (o1 != null && o2 != null) {
            return new CaseInsensitiveComparer().Compare(o1.top, o2.top);
        }
        
        return 0;
    }
}

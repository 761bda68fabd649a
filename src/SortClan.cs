/*
 * Orders clan-feed records (NChat, StJoinClanRequst, StClanRequestTroop, StClanEvent) newest first
 * for sorts that take an IComparer. Compare reads createDate and id from each argument by type
 * test. It then orders by date descending and by id descending, so records of different types can
 * share one sorted list.
 */
using System.Collections;
using System.Collections.Generic;
using CocService;

public class SortClan: IComparer {
    
    public SortClan()
    {
    }
    
    public int Compare(object o1, object o2)
    {
        // Both keys start at 0, so an argument of any other type, or null, sorts as the oldest
        // possible entry with id 0.
        long o1d = 0;
        long o2d = 0;
        int o1i = 0;
        int o2i = 0;
        
        if (o1 is NChat) {
            NChat c1 = (NChat) o1;
            o1d = c1.createDate;
            o1i = c1.id;
        }
        
        if (o1 is StJoinClanRequst) {
            StJoinClanRequst c1 = (StJoinClanRequst) o1;
            o1d = c1.createDate;
            o1i = c1.id;
        }
        
        if (o1 is StClanRequestTroop) {
            StClanRequestTroop c1 = (StClanRequestTroop) o1;
            o1d = c1.createDate;
            o1i = c1.id;
        }
        
        if (o1 is StClanEvent) {
            StClanEvent c1 = (StClanEvent) o1;
            o1d = c1.createDate;
            o1i = c1.id;
        }

        if (o2 is NChat) {
            NChat c1 = (NChat) o2;
            o2d = c1.createDate;
            o2i = c1.id;
        }
        
        if (o2 is StJoinClanRequst) {
            StJoinClanRequst c1 = (StJoinClanRequst) o2;
            o2d = c1.createDate;
            o2i = c1.id;
        }
        
        if (o2 is StClanRequestTroop) {
            StClanRequestTroop c1 = (StClanRequestTroop) o2;
            o2d = c1.createDate;
            o2i = c1.id;
        }
        
        if (o2 is StClanEvent) {
            StClanEvent c1 = (StClanEvent) o2;
            o2d = c1.createDate;
            o2i = c1.id;
        }

        // A larger createDate returns -1 and so comes earlier: dates 200 and 100 give -1, placing
        // the 200 record first.
        if (o1d > o2d) {
            return -1;
        } else if (o1d < o2d) {
            return 1;    
        }
        
        // Equal dates fall back to the higher id first; equal dates and ids compare as equal,
        // so Compare(a, a) gives 0.
        if (o1i > o2i) {
            return -1;
        } else if (o1i < o2i) {
            return 1;
        }
        
        return 0;
    }

}

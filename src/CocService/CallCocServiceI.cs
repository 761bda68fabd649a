/*
 * Client-side proxy for a command protocol carried over a TcpChannel. Each public request method
 * writes a two-int header and its arguments into a stream borrowed from the subclass, then passes
 * a copy of the bytes to the channel under the request's name. Replies flow the other way: withIn
 * tests a message's command code against CMD, disp switches on that code to a private reader, and
 * the reader decodes a ReturnStatus plus any payload objects before calling the matching abstract
 * handler. A concrete subclass must supply the stream pair and every handler. Field order on the
 * wire is the only contract, so each write and read sequence must match the remote end exactly.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService {
/// <summary>
/// Abstract because stream management and all reply handlers are left to the subclass. The
/// writeInt, writeString, writeBool and writeDouble helpers that every request calls are not
/// declared here and come from B2Serial, the only base type.
/// </summary>
public abstract class CallCocServiceI : B2Serial {
        /// <summary>
        /// First int of every request, written ahead of the command code. Being static and public,
        /// it is shared by every instance of every subclass, so changing it anywhere changes the
        /// header of all later requests. Nothing shown here ever changes it from its initial 0.
        /// </summary>
        static public int                  __uid = 0;

		/// <summary>
		/// Channel that every request goes through. The constructor sets it, but it stays public
		/// and writable, so replacing it redirects later requests. If it is null, a request still
		/// serializes fully and only fails at the send call.
		/// </summary>
		public	 TcpChannel 				chn;

        /// <summary>
        /// Must hand back a stream with no earlier content. Each request calls ToArray, which
        /// copies the whole buffer regardless of the current position, so any leftover bytes would
        /// be sent ahead of the new header.
        /// </summary>
        public abstract MemoryStream getOutStream();
        /// <summary>
        /// Called once per request, after ToArray has copied the bytes out and send has returned.
        /// The stream can therefore be reset or reused here without changing what the channel
        /// received.
        /// </summary>
        public abstract void freeOutStream(MemoryStream baos);

	    /// <summary>
	    /// Reply handlers, one per request. Each gets its decoded payload objects first and the
	    /// ReturnStatus last, even though the status is the first thing read off the wire. Handlers
	    /// whose reply has no payload receive only the status.
	    /// </summary>
	    public abstract void onSetName( ReturnStatus val);
	    public abstract void onSessionTimeOut( ReturnStatus val);
	    public abstract void onCreateNetworkProcessingTime( ReturnStatus val);
	    /// <summary>
	    /// The generated name arrives wrapped in an OutStrVal rather than as a plain string.
	    /// </summary>
	    public abstract void onRandomName( OutStrVal name , ReturnStatus val);
	    /// <summary>
	    /// Receives the NHeartBeat read after the status, under the parameter name types.
	    /// </summary>
	    public abstract void onHeartbeat( NHeartBeat types , ReturnStatus val);
	    /// <summary>
	    /// Largest handler: the login reply delivers twenty-two objects after the status, in
	    /// exactly the order __onCallback_login reads them, with cdTime last.
	    /// </summary>
	    public abstract void onLogin( NSession nSession , NUser nUser , NBuildings buildings , NResourceFactorys resourceFactorys , NCharacterFactorys characterFactorys , NSpellfactorys spellfactorys , NLaboratoryfactory laboratoryfactory , NTraps traps , NObstacles obstacles , NDecos decos , NCharacters characters , NHeros heros , NSpells spells , NAttackMails attackMails , NAlliance alliance , NAllianceCharacters allianceCharacters , NCharacterLvls characterLvls , NSpellLvls spellLvls , NShields shields , NNpcs npcs , NTasks tasks , OutIntVal cdTime , ReturnStatus val);
	    /// <summary>
	    /// The ping result comes as an OutBoolVal wrapper; the ReturnStatus travels separately as
	    /// val.
	    /// </summary>
	    public abstract void onPing( OutBoolVal outSucc , ReturnStatus val);
	    public abstract void onDeleteUser( ReturnStatus val);
	    public abstract void onGuide( ReturnStatus val);
	    public abstract void onBuy( ReturnStatus val);
	    public abstract void onBuyDiamond( ReturnStatus val);
	    public abstract void onBuyResource( ReturnStatus val);
	    public abstract void onBuyShield( ReturnStatus val);
	    public abstract void onBuildBuilding( ReturnStatus val);
	    public abstract void onUpgradeBuilding( ReturnStatus val);
	    public abstract void onBuildFinish( ReturnStatus val);
	    public abstract void onMoveBuilding( ReturnStatus val);
	    public abstract void onCancelBuilding( ReturnStatus val);
	    public abstract void onFinishNow( ReturnStatus val);
	    public abstract void onMoveBuildings( ReturnStatus val);
	    public abstract void onBuildTrap( ReturnStatus val);
	    public abstract void onSellTrap( ReturnStatus val);
	    public abstract void onMoveTrap( ReturnStatus val);
	    public abstract void onBuildObstacle( ReturnStatus val);
	    public abstract void onRemoveObstacle( ReturnStatus val);
	    public abstract void onRemoveObstacleFinish( ReturnStatus val);
	    public abstract void onCancelRemoveObstacle( ReturnStatus val);
	    public abstract void onRemoveObstacleFinishNow( ReturnStatus val);
	    public abstract void onBuildDeco( ReturnStatus val);
	    public abstract void onSellDeco( ReturnStatus val);
	    public abstract void onMoveDeco( ReturnStatus val);
	    public abstract void onBuildCharacter( ReturnStatus val);
	    public abstract void onBuildCharacterFinish( ReturnStatus val);
	    public abstract void onCancelCharacter( ReturnStatus val);
	    public abstract void onFastBuildCharacter( ReturnStatus val);
	    public abstract void onBuildSpell( ReturnStatus val);
	    public abstract void onCancelSpell( ReturnStatus val);
	    public abstract void onFastBuildSpell( ReturnStatus val);
	    public abstract void onBuildSpellFinish( ReturnStatus val);
	    public abstract void onUpgradeSpell( ReturnStatus val);
	    public abstract void onUpgradeSpellFinish( ReturnStatus val);
	    public abstract void onUpgradeCharacter( ReturnStatus val);
	    public abstract void onUpgradeCharacterFinish( ReturnStatus val);
	    public abstract void onUpgradeLvlFinishNow( ReturnStatus val);
	    public abstract void onHarvestResource( ReturnStatus val);
	    /// <summary>
	    /// onPve, onFindOthers and onRevenge receive overlapping but different snapshots. Pve has
	    /// heros and no alliance data, findOthers has both, and revenge has alliance data but no
	    /// heros.
	    /// </summary>
	    public abstract void onPve( NUser nUser , NBuildings buildings , NResourceFactorys resourceFactorys , NTraps traps , NObstacles obstacles , NDecos decos , NHeros heros , ReturnStatus val);
	    public abstract void onFindOthers( NUser nUser , NBuildings buildings , NResourceFactorys resourceFactorys , NTraps traps , NObstacles obstacles , NDecos decos , NHeros heros , NAlliance alliance , NAllianceCharacters allianceCharacters , ReturnStatus val);
	    public abstract void onBeginAttack( ReturnStatus val);
	    public abstract void onBeginAttack2( ReturnStatus val);
	    public abstract void onBeginAttack3( ReturnStatus val);
	    public abstract void onDropCharacter( ReturnStatus val);
	    public abstract void onFireSpell( ReturnStatus val);
	    public abstract void onDropAlliance( ReturnStatus val);
	    public abstract void onDestroyBuilding( ReturnStatus val);
	    public abstract void onHarvest( ReturnStatus val);
	    public abstract void onDestroyTrap( ReturnStatus val);
	    public abstract void onDead( ReturnStatus val);
	    public abstract void onAttackFinish( ReturnStatus val);
	    /// <summary>
	    /// Takes the same NAttackMails type that onLogin receives as attackMails.
	    /// </summary>
	    public abstract void onMails( NAttackMails mails , ReturnStatus val);
	    public abstract void onDestoryTombStone( ReturnStatus val);
	    /// <summary>
	    /// Takes two NAllianceCharacters arguments of one type. Only their position tells
	    /// allianceCharacters apart from offensiveAllianceCharacters.
	    /// </summary>
	    public abstract void onViewReport( NAttackReport report , NUser nUser , NBuildings nBuildings , NObstacles nObstacles , NTraps nTraps , NDecos decos , NAlliance alliance , NAllianceCharacters allianceCharacters , NAllianceCharacters offensiveAllianceCharacters , ReturnStatus val);
	    public abstract void onViewUser( NUser nUser , NBuildings nBuildings , NObstacles nObstacles , NDecos decos , NCharacters characters , NCharacterLvls characterLvls , NAlliance alliance , NAllianceCharacters allianceCharacters , ReturnStatus val);
	    public abstract void onRevenge( NUser nUser , NBuildings buildings , NResourceFactorys resourceFactorys , NTraps traps , NObstacles obstacles , NDecos decos , NAlliance alliance , NAllianceCharacters allianceCharacters , ReturnStatus val);
	    public abstract void onDestroyAllianceCharacter( ReturnStatus val);
	    public abstract void onAttackGetPoint( ReturnStatus val);
	    public abstract void onAttackSchedule( ReturnStatus val);
	    public abstract void onAttackEnd( ReturnStatus val);
	    public abstract void onCreateAlliance( NAlliance alliance , ReturnStatus val);
	    public abstract void onUpdateAlliance( ReturnStatus val);
	    public abstract void onDisbandAlliance( ReturnStatus val);
	    /// <summary>
	    /// The only alliance handler that takes the plural NAlliances type. The others receive a
	    /// single NAlliance.
	    /// </summary>
	    public abstract void onSearchAlliance( NAlliances alliance , ReturnStatus val);
	    public abstract void onJoinAlliance( ReturnStatus val);
	    public abstract void onQuitAlliance( ReturnStatus val);
	    public abstract void onRequestAllianceReinforce( ReturnStatus val);
	    public abstract void onReinforceAlliance( ReturnStatus val);
	    public abstract void onViewJoinRequest( NJoinAllianceRequests requests , ReturnStatus val);
	    public abstract void onRejectJoinAlliance( ReturnStatus val);
	    public abstract void onGetNewJoinRequest( NJoinAllianceRequests requests , ReturnStatus val);
	    public abstract void onAgreeJoinAlliance( ReturnStatus val);
	    public abstract void onGetAlliance( NAlliance alliance , ReturnStatus val);
	    public abstract void onRefreshAlliance( NAlliance alliance , ReturnStatus val);
	    public abstract void onViewAlliance( NAlliance alliance , ReturnStatus val);
	    public abstract void onGetAllianceEvent( NAllianceEvents events , ReturnStatus val);
	    public abstract void onNewAllianceEvent( NAllianceEvents events , ReturnStatus val);
	    public abstract void onExpelMember( ReturnStatus val);
	    public abstract void onUpgradeMember( ReturnStatus val);
	    /// <summary>
	    /// Shares the NeedHelpRequests payload type with onGetNewNeedHelps.
	    /// </summary>
	    public abstract void onGetNeedHelps( NeedHelpRequests requests , ReturnStatus val);
	    public abstract void onGetNewNeedHelps( NeedHelpRequests requests , ReturnStatus val);
	    public abstract void onGetNAllianceCharacters( NAllianceCharacters cs , ReturnStatus val);
	    public abstract void onComplateTask( ReturnStatus val);
	    public abstract void onSendGlobal( ReturnStatus val);
	    public abstract void onSendPrivate( ReturnStatus val);
	    public abstract void onSendPrivate2( ReturnStatus val);
	    /// <summary>
	    /// onGetChats, onGetNewChats, onGetNewPrivateChats, onGetAllianceChats and
	    /// onGetNewAllianceChats all take NChats. Which list arrived is known only from which
	    /// handler disp called.
	    /// </summary>
	    public abstract void onGetChats( NChats chats , ReturnStatus val);
	    public abstract void onGetNewChats( NChats chats , ReturnStatus val);
	    public abstract void onGetNewPrivateChats( NChats chats , ReturnStatus val);
	    public abstract void onGetAllianceChats( NChats chats , ReturnStatus val);
	    public abstract void onSendAllianceChats( ReturnStatus val);
	    public abstract void onGetNewAllianceChats( NChats chats , ReturnStatus val);
	    public abstract void onFeedback( ReturnStatus val);
	    public abstract void onTop( NTopUsers topUser , ReturnStatus val);
	    /// <summary>
	    /// The parameter is named topUser although its type is NTopAlliances.
	    /// </summary>
	    public abstract void onTopAlliance( NTopAlliances topUser , ReturnStatus val);
	    public abstract void onSystemSet( ReturnStatus val);
	    /// <summary>
	    /// The new order id arrives as an OutIntVal wrapper, not a plain int.
	    /// </summary>
	    public abstract void onNewOrder( OutIntVal orderId , ReturnStatus val);
	    /// <summary>
	    /// Takes the same NOrderNotifys type as onGetOrderNotifys.
	    /// </summary>
	    public abstract void onGetDiamond( NOrderNotifys notifys , ReturnStatus val);
	    public abstract void onGetOrderNotifys( NOrderNotifys notifys , ReturnStatus val);
	    public abstract void onDeleteOrderNotifys( ReturnStatus val);
	    public abstract void onQuickenCharacter( ReturnStatus val);
	    public abstract void onQuickenSpell( ReturnStatus val);
	    public abstract void onQuickenResource( ReturnStatus val);
	    public abstract void onGetEmail( NMails mails , ReturnStatus val);
	    public abstract void onGetNewEmail( NMails mails , ReturnStatus val);
	    public abstract void onViewed( ReturnStatus val);
	    public abstract void onDeleteMail( ReturnStatus val);
	    public abstract void onSend( ReturnStatus val);
	    public abstract void onSendAllianceMail( ReturnStatus val);
	    public abstract void onSend2( ReturnStatus val);
	    public abstract void onGetActivity( NActivitys activitys , ReturnStatus val);
	    public abstract void onCompleteActivity( ReturnStatus val);
	    /// <summary>
	    /// Three OutIntVal values of one type; gold, elixir and diamond are told apart only by
	    /// argument order.
	    /// </summary>
	    public abstract void onRefreshResource( OutIntVal gold , OutIntVal elixir , OutIntVal diamond , ReturnStatus val);
	    public abstract void onActivationCode( ReturnStatus val);

        /// <summary>
        /// Stores only the channel. __uid and CMD are static and are set up once for the type,
        /// independently of any instance.
        /// </summary>
        public CallCocServiceI(TcpChannel chn) {
			this.chn = chn;
        }

        /// <summary>
        /// Every command code this proxy claims, consulted only by withIn. A code added to the
        /// switch in disp must be added here as well, or withIn will turn away messages that disp
        /// could route. A code here that disp lacks passes withIn and then throws in disp. The
        /// values serve purely as opaque identifiers matched by equality.
        /// </summary>
        public static NewSet    CMD = NewSet.create()
                .Add((int)1984801293)
                .Add((int)458290635)
                .Add((int)-406759758)
                .Add((int)115456494)
                .Add((int)200896764)
                .Add((int)103149417)
                .Add((int)3441010)
                .Add((int)1764628502)
                .Add((int)98712316)
                .Add((int)97926)
                .Add((int)649132014)
                .Add((int)-1459896140)
                .Add((int)-797241969)
                .Add((int)-1938690238)
                .Add((int)1259287792)
                .Add((int)1871393953)
                .Add((int)-1657056859)
                .Add((int)933071694)
                .Add((int)591329603)
                .Add((int)170845038)
                .Add((int)-1400977733)
                .Add((int)1197587871)
                .Add((int)-104410466)
                .Add((int)-146108643)
                .Add((int)-1232516301)
                .Add((int)1718702502)
                .Add((int)-1955436467)
                .Add((int)1561179984)
                .Add((int)-1401466821)
                .Add((int)1197098783)
                .Add((int)-104899554)
                .Add((int)-1300271013)
                .Add((int)-1670317874)
                .Add((int)1825002959)
                .Add((int)1698055127)
                .Add((int)-481616038)
                .Add((int)-1582833970)
                .Add((int)-1534127914)
                .Add((int)-157864819)
                .Add((int)-1348114324)
                .Add((int)-158932961)
                .Add((int)-947199891)
                .Add((int)-279407776)
                .Add((int)-632643715)
                .Add((int)1915255447)
                .Add((int)111391)
                .Add((int)-10004868)
                .Add((int)-740593583)
                .Add((int)-1483564543)
                .Add((int)-1483564542)
                .Add((int)-599586566)
                .Add((int)-297431918)
                .Add((int)-2003633082)
                .Add((int)-735216434)
                .Add((int)697027433)
                .Add((int)-1982399929)
                .Add((int)3079268)
                .Add((int)115577083)
                .Add((int)103657884)
                .Add((int)406975041)
                .Add((int)-1904661447)
                .Add((int)1195884560)
                .Add((int)1099842154)
                .Add((int)-1094994984)
                .Add((int)2036762178)
                .Add((int)-623829761)
                .Add((int)-478929549)
                .Add((int)-1565453997)
                .Add((int)-1617851360)
                .Add((int)-1861595878)
                .Add((int)-331585025)
                .Add((int)365772673)
                .Add((int)1117753254)
                .Add((int)1006670349)
                .Add((int)-444319574)
                .Add((int)-911331808)
                .Add((int)-1045524288)
                .Add((int)-1233653445)
                .Add((int)-1416797107)
                .Add((int)-410122835)
                .Add((int)-1139166158)
                .Add((int)1510404604)
                .Add((int)1420230893)
                .Add((int)624783075)
                .Add((int)-189315266)
                .Add((int)976423894)
                .Add((int)1045168038)
                .Add((int)-1309250798)
                .Add((int)921915353)
                .Add((int)334932314)
                .Add((int)133953867)
                .Add((int)-577968933)
                .Add((int)-737167689)
                .Add((int)1950449253)
                .Add((int)-865959983)
                .Add((int)-1074324510)
                .Add((int)1417963118)
                .Add((int)-662075524)
                .Add((int)-856474662)
                .Add((int)-191501435)
                .Add((int)115029)
                .Add((int)-1325938516)
                .Add((int)1129115571)
                .Add((int)1362489742)
                .Add((int)-1603052258)
                .Add((int)350929298)
                .Add((int)1762648167)
                .Add((int)1157943411)
                .Add((int)83118962)
                .Add((int)-215622268)
                .Add((int)1952444902)
                .Add((int)-863964334)
                .Add((int)-816631292)
                .Add((int)1764372994)
                .Add((int)3526536)
                .Add((int)1780049462)
                .Add((int)109322666)
                .Add((int)421933189)
                .Add((int)-2065219736)
                .Add((int)1007792137)
                .Add((int)-1344788445)
                ;
        
	    /// <summary>
	    /// Every request method follows the same steps: borrow a stream, write __uid and then the
	    /// command code, write the arguments in declaration order, pass a copy of the bytes plus
	    /// the method name to chn.send, and release the stream. With __uid at 0, setName("abc")
	    /// fills the buffer with 0, then 1984801293, then the string. The reply carrying that same
	    /// code is routed by disp. The true flag is passed to send unchanged, as in a subset of
	    /// requests.
	    /// </summary>
	    public void setName( System.String name) {
		      // The stream must come from getOutStream so that the matching freeOutStream call
		      // receives the same instance.
		      MemoryStream baos = getOutStream();
		      // B2Output wraps the borrowed stream; everything written through it lands in the
		      // buffer that ToArray later copies.
		      B2Output  _out = new B2Output(baos);
		      // First header int. The remote end reads both header ints before any argument, so
		      // these two writes must stay first and in this order.
		      writeInt(_out , __uid);
		      // Second header int: the command code. It equals the case label in disp and the
		      // entry in CMD that handle the reply.
		      writeInt(_out , 1984801293);
		      // The single argument follows the header directly, with no length or count written
		      // by this method itself.
		      writeString(_out , name);
		      // ToArray copies the buffer, so the array handed to send does not depend on what
		      // freeOutStream later does with the stream.
		      chn.send("setName", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request: nothing follows the command code. Unlike setName, it passes false
	    /// to send.
	    /// </summary>
	    public void sessionTimeOut() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 458290635);
		      chn.send("sessionTimeOut", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Two doubles followed by three strings. The processing times travel as strings, not
	    /// numbers, so the caller decides how they are formatted.
	    /// </summary>
	    public void createNetworkProcessingTime( System.Double x, System.Double y, System.String maxProcessingTime, System.String avgProcessingTime, System.String remark) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -406759758);
		      // The two doubles come first; the remote reader must take two doubles before the
		      // first string.
		      writeDouble(_out , x);
		      writeDouble(_out , y);
		      writeString(_out , maxProcessingTime);
		      writeString(_out , avgProcessingTime);
		      writeString(_out , remark);
		      chn.send("createNetworkProcessingTime", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request sent with true. Its reply carries an OutStrVal that
	    /// __onCallback_randomName reads after the status.
	    /// </summary>
	    public void randomName() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 115456494);
		      chn.send("randomName", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request sent with true. The NHeartBeat in the reply reaches onHeartbeat.
	    /// </summary>
	    public void heartbeat() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 200896764);
		      chn.send("heartbeat", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Six strings and one int. language sits fifth, between phoneType and screen, so moving it
	    /// would shift every later string on the wire. The reply is the largest one decoded in this
	    /// class.
	    /// </summary>
	    public void login( System.String uuid, System.String userId, System.String platform, System.String phoneType, System.Int32 language, System.String screen, System.String version) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 103149417);
		      writeString(_out , uuid);
		      writeString(_out , userId);
		      writeString(_out , platform);
		      writeString(_out , phoneType);
		      // The only non-string argument of login, written as an int in fifth position.
		      writeInt(_out , language);
		      writeString(_out , screen);
		      writeString(_out , version);
		      chn.send("login", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Two strings after the header. The reply carries an OutBoolVal that is passed to onPing
	    /// ahead of the status.
	    /// </summary>
	    public void ping( System.String s, System.String s2) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 3441010);
		      writeString(_out , s);
		      writeString(_out , s2);
		      chn.send("ping", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// One string identifier after the header. The reply carries only a status.
	    /// </summary>
	    public void deleteUser( System.String uuid) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1764628502);
		      writeString(_out , uuid);
		      chn.send("deleteUser", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// One int after the header. The parameter shares the method's name but is simply the value
	    /// that gets written.
	    /// </summary>
	    public void guide( System.Int32 guide) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 98712316);
		      writeInt(_out , guide);
		      chn.send("guide", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single int product id. The reply carries only a status.
	    /// </summary>
	    public void buy( System.Int32 productId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 97926);
		      writeInt(_out , productId);
		      chn.send("buy", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// The same one-int layout as buy, routed separately by its own command code.
	    /// </summary>
	    public void buyDiamond( System.Int32 billingPackagesId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 649132014);
		      writeInt(_out , billingPackagesId);
		      chn.send("buyDiamond", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Three ints in the order pack id, diamond, resource number. All three are ints, so a
	    /// swapped argument at a call site is caught by neither the compiler nor the wire format.
	    /// </summary>
	    public void buyResource( System.Int32 resourcePackId, System.Int32 diamond, System.Int32 resourceNum) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1459896140);
		      writeInt(_out , resourcePackId);
		      writeInt(_out , diamond);
		      writeInt(_out , resourceNum);
		      chn.send("buyResource", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Two ints: shield id, then the remaining diamonds as computed by the caller.
	    /// </summary>
	    public void buyShield( System.Int32 shieldId, System.Int32 surplusDiamond) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -797241969);
		      writeInt(_out , shieldId);
		      writeInt(_out , surplusDiamond);
		      chn.send("buyShield", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Nine fields after the header: a bool, two ints, a string, then five ints. The caller
	    /// supplies both the spent and the remaining amounts, and nothing here checks that they
	    /// agree. With useDiamonds false, clientId 7, buildingId 3, spendCost 100, surplusCost 400,
	    /// x 10, y 12 and surplusCanBuildNum 2, the values go out in exactly that order, with the
	    /// resource string between 3 and 100.
	    /// </summary>
	    public void buildBuilding( System.Boolean useDiamonds, System.Int32 clientId, System.Int32 buildingId, System.String resourceType, System.Int32 spendCost, System.Int32 surplusCost, System.Int32 x, System.Int32 y, System.Int32 surplusCanBuildNum) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1938690238);
		      // The bool leads the payload here. buildCharacter writes its id before its bool
		      // instead, so layouts cannot be copied between the two.
		      writeBool(_out , useDiamonds);
		      writeInt(_out , clientId);
		      writeInt(_out , buildingId);
		      writeString(_out , resourceType);
		      writeInt(_out , spendCost);
		      writeInt(_out , surplusCost);
		      writeInt(_out , x);
		      writeInt(_out , y);
		      writeInt(_out , surplusCanBuildNum);
		      chn.send("buildBuilding", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Same leading bool, clientId and string shape as buildBuilding, but without the building
	    /// id, the position or the remaining build count.
	    /// </summary>
	    public void upgradeBuilding( System.Boolean useDiamonds, System.Int32 clientId, System.String resourceType, System.Int32 spendCost, System.Int32 surplusCost) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1259287792);
		      writeBool(_out , useDiamonds);
		      writeInt(_out , clientId);
		      writeString(_out , resourceType);
		      writeInt(_out , spendCost);
		      writeInt(_out , surplusCost);
		      chn.send("upgradeBuilding", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Only the client id follows the header.
	    /// </summary>
	    public void buildFinish( System.Int32 clientId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1871393953);
		      writeInt(_out , clientId);
		      chn.send("buildFinish", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Client id, then x and y as ints. moveTrap and moveDeco use the identical layout, so only
	    /// the command code tells the remote end what kind of object moved.
	    /// </summary>
	    public void moveBuilding( System.Int32 clientId, System.Int32 x, System.Int32 y) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1657056859);
		      writeInt(_out , clientId);
		      writeInt(_out , x);
		      writeInt(_out , y);
		      chn.send("moveBuilding", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Client id, resource type string, returned amount, remaining amount, in that order.
	    /// </summary>
	    public void cancelBuilding( System.Int32 clientId, System.String resourceType, System.Int32 returnCost, System.Int32 surplusCost) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 933071694);
		      writeInt(_out , clientId);
		      writeString(_out , resourceType);
		      writeInt(_out , returnCost);
		      writeInt(_out , surplusCost);
		      chn.send("cancelBuilding", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Four ints: client id, remaining build time, diamonds spent, diamonds left.
	    /// </summary>
	    public void finishNow( System.Int32 clientId, System.Int32 surplusBuildTime, System.Int32 spendDiamond, System.Int32 surplusDiamond) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 591329603);
		      writeInt(_out , clientId);
		      writeInt(_out , surplusBuildTime);
		      writeInt(_out , spendDiamond);
		      writeInt(_out , surplusDiamond);
		      chn.send("finishNow", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Batch move. MoveItems writes itself straight after the header through its own
	    /// writeObject, so the payload layout is defined by that type, not here. A null items
	    /// throws NullReferenceException before send is reached.
	    /// </summary>
	    public void moveBuildings( MoveItems items) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 170845038);
		      // Everything MoveItems emits follows the command code with no separating field.
		      items.writeObject(_out);
		      chn.send("moveBuildings", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Like buildBuilding but without a remaining-cost field: a bool, two ints, a string, then
	    /// four ints.
	    /// </summary>
	    public void buildTrap( System.Boolean useDiamonds, System.Int32 clientId, System.Int32 trapId, System.String resourceType, System.Int32 spendCost, System.Int32 x, System.Int32 y, System.Int32 surplusCanBuildNum) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1400977733);
		      writeBool(_out , useDiamonds);
		      writeInt(_out , clientId);
		      writeInt(_out , trapId);
		      writeString(_out , resourceType);
		      writeInt(_out , spendCost);
		      writeInt(_out , x);
		      writeInt(_out , y);
		      writeInt(_out , surplusCanBuildNum);
		      chn.send("buildTrap", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Client id, resource string, returned amount, remaining build count. sellDeco adds a
	    /// remaining-cost field that this request lacks.
	    /// </summary>
	    public void sellTrap( System.Int32 clientId, System.String resourceType, System.Int32 returnCost, System.Int32 surplusCanBuildNum) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1197587871);
		      writeInt(_out , clientId);
		      writeString(_out , resourceType);
		      writeInt(_out , returnCost);
		      writeInt(_out , surplusCanBuildNum);
		      chn.send("sellTrap", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Same three-int layout as moveBuilding; only the command code differs.
	    /// </summary>
	    public void moveTrap( System.Int32 clientId, System.Int32 x, System.Int32 y) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -104410466);
		      writeInt(_out , clientId);
		      writeInt(_out , x);
		      writeInt(_out , y);
		      chn.send("moveTrap", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Four ints and no cost or bool fields, unlike the other build requests.
	    /// </summary>
	    public void buildObstacle( System.Int32 clientId, System.Int32 obstacleId, System.Int32 x, System.Int32 y) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -146108643);
		      writeInt(_out , clientId);
		      writeInt(_out , obstacleId);
		      writeInt(_out , x);
		      writeInt(_out , y);
		      chn.send("buildObstacle", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A bool, cleintId, a string and two ints: the same shape as upgradeBuilding, under its
	    /// own code.
	    /// </summary>
	    public void removeObstacle( System.Boolean useDiamonds, System.Int32 cleintId, System.String resourceType, System.Int32 spendCost, System.Int32 surplusCost) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1232516301);
		      writeBool(_out , useDiamonds);
		      writeInt(_out , cleintId);
		      writeString(_out , resourceType);
		      writeInt(_out , spendCost);
		      writeInt(_out , surplusCost);
		      chn.send("removeObstacle", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Only cleintId follows the header.
	    /// </summary>
	    public void removeObstacleFinish( System.Int32 cleintId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1718702502);
		      writeInt(_out , cleintId);
		      chn.send("removeObstacleFinish", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Only cleintId follows the header. The reply carries only a status.
	    /// </summary>
	    public void cancelRemoveObstacle( System.Int32 cleintId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1955436467);
		      writeInt(_out , cleintId);
		      chn.send("cancelRemoveObstacle", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Three ints: cleintId, diamonds spent, diamonds left.
	    /// </summary>
	    public void removeObstacleFinishNow( System.Int32 cleintId, System.Int32 spendDiamond, System.Int32 surplusDiamond) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1561179984);
		      writeInt(_out , cleintId);
		      writeInt(_out , spendDiamond);
		      writeInt(_out , surplusDiamond);
		      chn.send("removeObstacleFinishNow", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Same nine-field layout and types as buildBuilding, with decoId in the third slot.
	    /// </summary>
	    public void buildDeco( System.Boolean useDiamonds, System.Int32 clientId, System.Int32 decoId, System.String resourceType, System.Int32 spendCost, System.Int32 surplusCost, System.Int32 x, System.Int32 y, System.Int32 surplusCanBuildNum) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1401466821);
		      writeBool(_out , useDiamonds);
		      writeInt(_out , clientId);
		      writeInt(_out , decoId);
		      writeString(_out , resourceType);
		      writeInt(_out , spendCost);
		      writeInt(_out , surplusCost);
		      writeInt(_out , x);
		      writeInt(_out , y);
		      writeInt(_out , surplusCanBuildNum);
		      chn.send("buildDeco", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Five fields: an int, a string, then three ints. Compared with sellTrap it carries an
	    /// extra surplusCost before the build count.
	    /// </summary>
	    public void sellDeco( System.Int32 clientId, System.String resourceType, System.Int32 returnCost, System.Int32 surplusCost, System.Int32 surplusCanBuildNum) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1197098783);
		      writeInt(_out , clientId);
		      writeString(_out , resourceType);
		      writeInt(_out , returnCost);
		      writeInt(_out , surplusCost);
		      writeInt(_out , surplusCanBuildNum);
		      chn.send("sellDeco", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// The same three-int layout as moveBuilding and moveTrap.
	    /// </summary>
	    public void moveDeco( System.Int32 clientId, System.Int32 x, System.Int32 y) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -104899554);
		      writeInt(_out , clientId);
		      writeInt(_out , x);
		      writeInt(_out , y);
		      chn.send("moveDeco", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Writes clientId before useDiamonds, the reverse of the build requests above. It then
	    /// appends the BuildCharacter object through that object's writeObject. A null
	    /// buildCharacter throws before send.
	    /// </summary>
	    public void buildCharacter( System.Int32 clientId, System.Boolean useDiamonds, BuildCharacter buildCharacter) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1300271013);
		      writeInt(_out , clientId);
		      writeBool(_out , useDiamonds);
		      // The object's own fields follow the bool directly; their layout belongs to
		      // BuildCharacter.
		      buildCharacter.writeObject(_out);
		      chn.send("buildCharacter", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    public void buildCharacterFinish( System.Int32 clientId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1670317874);
		      writeInt(_out , clientId);
		      chn.send("buildCharacterFinish", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// The embedded BuildCharacter sits between clientId and the resource string. The remote
	    /// end must therefore decode that object completely before it can find the string.
	    /// </summary>
	    public void cancelCharacter( System.Int32 clientId, BuildCharacter buildCharacter, System.String resourceType, System.Int32 spendCost) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1825002959);
		      writeInt(_out , clientId);
		      buildCharacter.writeObject(_out);
		      writeString(_out , resourceType);
		      writeInt(_out , spendCost);
		      chn.send("cancelCharacter", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Three ints that name a building by userBuildingId rather than by a client id.
	    /// </summary>
	    public void fastBuildCharacter( System.Int32 userBuildingId, System.Int32 spendDiamond, System.Int32 surplusDiamond) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1698055127);
		      writeInt(_out , userBuildingId);
		      writeInt(_out , spendDiamond);
		      writeInt(_out , surplusDiamond);
		      chn.send("fastBuildCharacter", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// An int, a bool, an int, a string and an int, with buildNum as the third field.
	    /// </summary>
	    public void buildSpell( System.Int32 spellId, System.Boolean useDiamonds, System.Int32 buildNum, System.String resourceType, System.Int32 spendCost) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -481616038);
		      writeInt(_out , spellId);
		      writeBool(_out , useDiamonds);
		      writeInt(_out , buildNum);
		      writeString(_out , resourceType);
		      writeInt(_out , spendCost);
		      chn.send("buildSpell", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Four fields: spell id, cancel count, resource string, returned amount.
	    /// </summary>
	    public void cancelSpell( System.Int32 spellId, System.Int32 cancelNum, System.String resourceType, System.Int32 returnCost) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1582833970);
		      writeInt(_out , spellId);
		      writeInt(_out , cancelNum);
		      writeString(_out , resourceType);
		      writeInt(_out , returnCost);
		      chn.send("cancelSpell", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Two ints and no spell id, so the request itself names no particular spell.
	    /// </summary>
	    public void fastBuildSpell( System.Int32 spendDiamond, System.Int32 surplusDiamond) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1534127914);
		      writeInt(_out , spendDiamond);
		      writeInt(_out , surplusDiamond);
		      chn.send("fastBuildSpell", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Only spellId follows the header.
	    /// </summary>
	    public void buildSpellFinish( System.Int32 spellId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -157864819);
		      writeInt(_out , spellId);
		      chn.send("buildSpellFinish", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// An int, a bool, a string and an int. upgradeCharacter uses the same shape, keyed by
	    /// characterId.
	    /// </summary>
	    public void upgradeSpell( System.Int32 spellId, System.Boolean useDiamonds, System.String resourceType, System.Int32 spendCost) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1348114324);
		      writeInt(_out , spellId);
		      writeBool(_out , useDiamonds);
		      writeString(_out , resourceType);
		      writeInt(_out , spendCost);
		      chn.send("upgradeSpell", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Only spellId follows the header. The reply carries only a status.
	    /// </summary>
	    public void upgradeSpellFinish( System.Int32 spellId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -158932961);
		      writeInt(_out , spellId);
		      chn.send("upgradeSpellFinish", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Same layout as upgradeSpell, keyed by characterId and routed by its own code.
	    /// </summary>
	    public void upgradeCharacter( System.Int32 characterId, System.Boolean useDiamonds, System.String resourceType, System.Int32 spendCost) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -947199891);
		      writeInt(_out , characterId);
		      writeBool(_out , useDiamonds);
		      writeString(_out , resourceType);
		      writeInt(_out , spendCost);
		      chn.send("upgradeCharacter", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Only characterId follows the header.
	    /// </summary>
	    public void upgradeCharacterFinish( System.Int32 characterId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -279407776);
		      writeInt(_out , characterId);
		      chn.send("upgradeCharacterFinish", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single int diamond amount, with no id of the item being finished.
	    /// </summary>
	    public void upgradeLvlFinishNow( System.Int32 diamonds) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -632643715);
		      writeInt(_out , diamonds);
		      chn.send("upgradeLvlFinishNow", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Five ints: building id, harvested count, then the caller's remaining gold, elixir and
	    /// dark elixir, in that order.
	    /// </summary>
	    public void harvestResource( System.Int32 userBuildingId, System.Int32 harvestNum, System.Int32 surplusGold, System.Int32 surplusElixir, System.Int32 surplusDarkElixir) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1915255447);
		      writeInt(_out , userBuildingId);
		      writeInt(_out , harvestNum);
		      writeInt(_out , surplusGold);
		      writeInt(_out , surplusElixir);
		      writeInt(_out , surplusDarkElixir);
		      chn.send("harvestResource", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// One int userId. Its reply is decoded into seven snapshot objects after the status.
	    /// </summary>
	    public void pve( System.Int32 userId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 111391);
		      writeInt(_out , userId);
		      chn.send("pve", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A bool, an int, a bool. Because the two bools are split by an int, swapping useDiamond
	    /// and isNewFind at a call site still compiles and serializes.
	    /// </summary>
	    public void findOthers( System.Boolean useDiamond, System.Int32 surplusGold, System.Boolean isNewFind) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -10004868);
		      writeBool(_out , useDiamond);
		      writeInt(_out , surplusGold);
		      writeBool(_out , isNewFind);
		      chn.send("findOthers", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Two ints: report id, then target user. beginAttack2 and beginAttack3 extend this prefix
	    /// with more fields, so the remote end tells the three variants apart only by command code.
	    /// </summary>
	    public void beginAttack( System.Int32 newReportId, System.Int32 targetUser) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -740593583);
		      writeInt(_out , newReportId);
		      writeInt(_out , targetUser);
		      chn.send("beginAttack", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Adds subPoint and addPoint after the two beginAttack fields.
	    /// </summary>
	    public void beginAttack2( System.Int32 newReportId, System.Int32 targetUser, System.Int32 subPoint, System.Int32 addPoint) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1483564543);
		      writeInt(_out , newReportId);
		      writeInt(_out , targetUser);
		      writeInt(_out , subPoint);
		      writeInt(_out , addPoint);
		      chn.send("beginAttack2", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// The beginAttack2 layout plus a trailing bool.
	    /// </summary>
	    public void beginAttack3( System.Int32 newReportId, System.Int32 targetUser, System.Int32 subPoint, System.Int32 addPoint, System.Boolean canRevenge) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1483564542);
		      writeInt(_out , newReportId);
		      writeInt(_out , targetUser);
		      writeInt(_out , subPoint);
		      writeInt(_out , addPoint);
		      writeBool(_out , canRevenge);
		      chn.send("beginAttack3", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Report id, then the NAttackPoints object written by its own writeObject. A null
	    /// attackPoints throws before send.
	    /// </summary>
	    public void dropCharacter( System.Int32 reportId, NAttackPoints attackPoints) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -599586566);
		      writeInt(_out , reportId);
		      attackPoints.writeObject(_out);
		      chn.send("dropCharacter", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Three ints, then x and y as doubles, so spell positions keep fractional parts while the
	    /// move requests use int coordinates.
	    /// </summary>
	    public void fireSpell( System.Int32 reportId, System.Int32 spellId, System.Int32 lazyTimeMs, System.Double x, System.Double y) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -297431918);
		      writeInt(_out , reportId);
		      writeInt(_out , spellId);
		      writeInt(_out , lazyTimeMs);
		      writeDouble(_out , x);
		      writeDouble(_out , y);
		      chn.send("fireSpell", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// The fireSpell layout without spellId: report id, delay, then two doubles.
	    /// </summary>
	    public void dropAlliance( System.Int32 reportId, System.Int32 lazyTimeMs, System.Double x, System.Double y) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -2003633082);
		      writeInt(_out , reportId);
		      writeInt(_out , lazyTimeMs);
		      writeDouble(_out , x);
		      writeDouble(_out , y);
		      chn.send("dropAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Report id, then the DestroyBuildings object serialized by itself.
	    /// </summary>
	    public void destroyBuilding( System.Int32 reportId, DestroyBuildings destroyBuildings) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -735216434);
		      writeInt(_out , reportId);
		      destroyBuildings.writeObject(_out);
		      chn.send("destroyBuilding", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Report id, then a RobResource object. It is distinct from harvestResource, which sends
	    /// plain ints under another code.
	    /// </summary>
	    public void harvest( System.Int32 reportId, RobResource robResource) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 697027433);
		      writeInt(_out , reportId);
		      robResource.writeObject(_out);
		      chn.send("harvest", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Report id, then the DestroyTraps object serialized by itself.
	    /// </summary>
	    public void destroyTrap( System.Int32 reportId, DestroyTraps destroyTraps) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1982399929);
		      writeInt(_out , reportId);
		      destroyTraps.writeObject(_out);
		      chn.send("destroyTrap", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Report id, then the Deads object. As with the other object arguments, a null object
	    /// throws before anything is sent.
	    /// </summary>
	    public void dead( System.Int32 reportId, Deads deads) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 3079268);
		      writeInt(_out , reportId);
		      deads.writeObject(_out);
		      chn.send("dead", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Four ints and then the percentage as a double. attackGetPoint sends star, point and exp
	    /// in a different order, with star first, so the two layouts must not be mixed up when
	    /// editing either one.
	    /// </summary>
	    public void attackFinish( System.Int32 reportId, System.Int32 point, System.Int32 exp, System.Int32 star, System.Double destoryPercentage) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 115577083);
		      writeInt(_out , reportId);
		      writeInt(_out , point);
		      writeInt(_out , exp);
		      writeInt(_out , star);
		      writeDouble(_out , destoryPercentage);
		      chn.send("attackFinish", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. From here through attackEnd every request except revenge passes
	    /// true to send. The reply carries NAttackMails.
	    /// </summary>
	    public void mails() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 103657884);
		      chn.send("mails", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single int count.
	    /// </summary>
	    public void destoryTombStone( System.Int32 count) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 406975041);
		      writeInt(_out , count);
		      chn.send("destoryTombStone", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single report id. The reply is decoded into nine objects after the status.
	    /// </summary>
	    public void viewReport( System.Int32 reportId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1904661447);
		      writeInt(_out , reportId);
		      chn.send("viewReport", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single user id. The reply is decoded into eight objects after the status.
	    /// </summary>
	    public void viewUser( System.Int32 userId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1195884560);
		      writeInt(_out , userId);
		      chn.send("viewUser", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Sends a mail id, not a user id. It passes false, while its neighbours viewUser and
	    /// destroyAllianceCharacter pass true.
	    /// </summary>
	    public void revenge( System.Int32 mailId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1099842154);
		      writeInt(_out , mailId);
		      chn.send("revenge", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single mail id, sent with true.
	    /// </summary>
	    public void destroyAllianceCharacter( System.Int32 mailId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1094994984);
		      writeInt(_out , mailId);
		      chn.send("destroyAllianceCharacter", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Report id, star, point, exp: a different field order from attackFinish.
	    /// </summary>
	    public void attackGetPoint( System.Int32 reportId, System.Int32 star, System.Int32 point, System.Int32 exp) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 2036762178);
		      writeInt(_out , reportId);
		      writeInt(_out , star);
		      writeInt(_out , point);
		      writeInt(_out , exp);
		      chn.send("attackGetPoint", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Report id, then star written as a double, whereas attackGetPoint sends star as an int.
	    /// </summary>
	    public void attackSchedule( System.Int32 reportId, System.Double star) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -623829761);
		      writeInt(_out , reportId);
		      writeDouble(_out , star);
		      chn.send("attackSchedule", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Only the report id follows the header.
	    /// </summary>
	    public void attackEnd( System.Int32 reportId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -478929549);
		      writeInt(_out , reportId);
		      chn.send("attackEnd", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Two strings, then an int icon. updateAlliance writes the icon first and the summary
	    /// after it, so the two orders are opposite.
	    /// </summary>
	    public void createAlliance( System.String name, System.String summary, System.Int32 icon) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1565453997);
		      writeString(_out , name);
		      writeString(_out , summary);
		      writeInt(_out , icon);
		      chn.send("createAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Icon int first, then the summary string.
	    /// </summary>
	    public void updateAlliance( System.Int32 icon, System.String summary) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1617851360);
		      writeInt(_out , icon);
		      writeString(_out , summary);
		      chn.send("updateAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply carries only a status.
	    /// </summary>
	    public void disbandAlliance() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1861595878);
		      chn.send("disbandAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// One name string. The reply decodes into the plural NAlliances type.
	    /// </summary>
	    public void searchAlliance( System.String name) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -331585025);
		      writeString(_out , name);
		      chn.send("searchAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single alliance id.
	    /// </summary>
	    public void joinAlliance( System.Int32 allianceId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 365772673);
		      writeInt(_out , allianceId);
		      chn.send("joinAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request.
	    /// </summary>
	    public void quitAlliance() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1117753254);
		      chn.send("quitAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request; the request carries no count or troop type.
	    /// </summary>
	    public void requestAllianceReinforce() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1006670349);
		      chn.send("requestAllianceReinforce", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Three ints: request id, character id, character count.
	    /// </summary>
	    public void reinforceAlliance( System.Int32 requestId, System.Int32 characterId, System.Int32 characterNum) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -444319574);
		      writeInt(_out , requestId);
		      writeInt(_out , characterId);
		      writeInt(_out , characterNum);
		      chn.send("reinforceAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply carries NJoinAllianceRequests.
	    /// </summary>
	    public void viewJoinRequest() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -911331808);
		      chn.send("viewJoinRequest", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single request id. agreeJoinAlliance uses the same layout under another code.
	    /// </summary>
	    public void rejectJoinAlliance( System.Int32 requestId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1045524288);
		      writeInt(_out , requestId);
		      chn.send("rejectJoinAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single maxId int. The reply decodes into the same NJoinAllianceRequests type as
	    /// viewJoinRequest.
	    /// </summary>
	    public void getNewJoinRequest( System.Int32 maxId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1233653445);
		      writeInt(_out , maxId);
		      chn.send("getNewJoinRequest", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Same layout as rejectJoinAlliance; only the command code differs.
	    /// </summary>
	    public void agreeJoinAlliance( System.Int32 requestId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1416797107);
		      writeInt(_out , requestId);
		      chn.send("agreeJoinAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. getAlliance and refreshAlliance are identical on the wire apart
	    /// from the code, and both replies decode an NAlliance.
	    /// </summary>
	    public void getAlliance() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -410122835);
		      chn.send("getAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request, distinguished from getAlliance only by its command code.
	    /// </summary>
	    public void refreshAlliance() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1139166158);
		      chn.send("refreshAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single alliance id. The reply decodes an NAlliance, as getAlliance does.
	    /// </summary>
	    public void viewAlliance( System.Int32 allianceId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1510404604);
		      writeInt(_out , allianceId);
		      chn.send("viewAlliance", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply carries NAllianceEvents.
	    /// </summary>
	    public void getAllianceEvent() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1420230893);
		      chn.send("getAllianceEvent", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single maxId int. The reply decodes the same NAllianceEvents type as getAllianceEvent.
	    /// </summary>
	    public void newAllianceEvent( System.Int32 maxId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 624783075);
		      writeInt(_out , maxId);
		      chn.send("newAllianceEvent", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single target user id.
	    /// </summary>
	    public void expelMember( System.Int32 targetUserId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -189315266);
		      writeInt(_out , targetUserId);
		      chn.send("expelMember", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Target user id, then the post int.
	    /// </summary>
	    public void upgradeMember( System.Int32 targetUserId, System.Int32 post) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 976423894);
		      writeInt(_out , targetUserId);
		      writeInt(_out , post);
		      chn.send("upgradeMember", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply carries NeedHelpRequests.
	    /// </summary>
	    public void getNeedHelps() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1045168038);
		      chn.send("getNeedHelps", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single maxId int. The reply decodes the same NeedHelpRequests type.
	    /// </summary>
	    public void getNewNeedHelps( System.Int32 maxId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1309250798);
		      writeInt(_out , maxId);
		      chn.send("getNewNeedHelps", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply carries NAllianceCharacters as cs.
	    /// </summary>
	    public void getNAllianceCharacters() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 921915353);
		      chn.send("getNAllianceCharacters", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single task id.
	    /// </summary>
	    public void complateTask( System.Int32 taskId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 334932314);
		      writeInt(_out , taskId);
		      chn.send("complateTask", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// From here through systemSet every request passes true to send. This one writes a single
	    /// content string.
	    /// </summary>
	    public void sendGlobal( System.String content) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 133953867);
		      writeString(_out , content);
		      chn.send("sendGlobal", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// The target is given as an int user id. sendPrivate2 gives it as a name string instead,
	    /// under a different code.
	    /// </summary>
	    public void sendPrivate( System.Int32 targetUserId, System.String content) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -577968933);
		      writeInt(_out , targetUserId);
		      writeString(_out , content);
		      chn.send("sendPrivate", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Two strings: target name, then content.
	    /// </summary>
	    public void sendPrivate2( System.String targetUserName, System.String content) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -737167689);
		      writeString(_out , targetUserName);
		      writeString(_out , content);
		      chn.send("sendPrivate2", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. getChats, getNewChats and getNewPrivateChats are identical on the
	    /// wire apart from their codes.
	    /// </summary>
	    public void getChats() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1950449253);
		      chn.send("getChats", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request, like getChats.
	    /// </summary>
	    public void getNewChats() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -865959983);
		      chn.send("getNewChats", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request, like getChats.
	    /// </summary>
	    public void getNewPrivateChats() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1074324510);
		      chn.send("getNewPrivateChats", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply decodes NChats, as the other chat fetches do.
	    /// </summary>
	    public void getAllianceChats() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1417963118);
		      chn.send("getAllianceChats", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single content string.
	    /// </summary>
	    public void sendAllianceChats( System.String content) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -662075524);
		      writeString(_out , content);
		      chn.send("sendAllianceChats", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Writes an int named last, unlike getNewChats, which sends nothing after the header.
	    /// </summary>
	    public void getNewAllianceChats( System.Int32 last) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -856474662);
		      writeInt(_out , last);
		      chn.send("getNewAllianceChats", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single content string, sent with true.
	    /// </summary>
	    public void feedback( System.String content) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -191501435);
		      writeString(_out , content);
		      chn.send("feedback", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply carries NTopUsers.
	    /// </summary>
	    public void top() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 115029);
		      chn.send("top", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply carries NTopAlliances.
	    /// </summary>
	    public void topAlliance() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1325938516);
		      chn.send("topAlliance", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Two bools, then the language int, spelled languge here.
	    /// </summary>
	    public void systemSet( System.Boolean music, System.Boolean soundEffect, System.Int32 languge) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1129115571);
		      writeBool(_out , music);
		      writeBool(_out , soundEffect);
		      writeInt(_out , languge);
		      chn.send("systemSet", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single string, passed to send with false. The reply carries an OutIntVal order id.
	    /// </summary>
	    public void newOrder( System.String produceCode) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1362489742);
		      writeString(_out , produceCode);
		      chn.send("newOrder", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply decodes NOrderNotifys, the same type getOrderNotifys
	    /// returns.
	    /// </summary>
	    public void getDiamond() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1603052258);
		      chn.send("getDiamond", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request, distinguished from getDiamond only by its command code.
	    /// </summary>
	    public void getOrderNotifys() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 350929298);
		      chn.send("getOrderNotifys", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single int id.
	    /// </summary>
	    public void deleteOrderNotifys( System.Int32 id) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1762648167);
		      writeInt(_out , id);
		      chn.send("deleteOrderNotifys", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single client id. quickenCharacter, quickenSpell and quickenResource share this
	    /// one-int layout.
	    /// </summary>
	    public void quickenCharacter( System.Int32 clientId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1157943411);
		      writeInt(_out , clientId);
		      chn.send("quickenCharacter", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Same one-int layout as quickenCharacter.
	    /// </summary>
	    public void quickenSpell( System.Int32 clientId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 83118962);
		      writeInt(_out , clientId);
		      chn.send("quickenSpell", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Same one-int layout as quickenCharacter.
	    /// </summary>
	    public void quickenResource( System.Int32 clientId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -215622268);
		      writeInt(_out , clientId);
		      chn.send("quickenResource", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single page int, sent with true. The reply carries NMails.
	    /// </summary>
	    public void getEmail( System.Int32 page) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1952444902);
		      writeInt(_out , page);
		      chn.send("getEmail", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply decodes the same NMails type as getEmail.
	    /// </summary>
	    public void getNewEmail() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -863964334);
		      chn.send("getNewEmail", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single mail id.
	    /// </summary>
	    public void viewed( System.Int32 mailId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -816631292);
		      writeInt(_out , mailId);
		      chn.send("viewed", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single mail id. The layout matches viewed.
	    /// </summary>
	    public void deleteMail( System.Int32 mailId) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1764372994);
		      writeInt(_out , mailId);
		      chn.send("deleteMail", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// An int target id, then title and content strings. send2 replaces the int with a name
	    /// string.
	    /// </summary>
	    public void send( System.Int32 targetUserId, System.String title, System.String content) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 3526536);
		      writeInt(_out , targetUserId);
		      writeString(_out , title);
		      writeString(_out , content);
		      chn.send("send", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Title, then content. There is no target field.
	    /// </summary>
	    public void sendAllianceMail( System.String title, System.String content) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1780049462);
		      writeString(_out , title);
		      writeString(_out , content);
		      chn.send("sendAllianceMail", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Three strings: target name, title, content.
	    /// </summary>
	    public void send2( System.String targetUserName, System.String title, System.String content) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 109322666);
		      writeString(_out , targetUserName);
		      writeString(_out , title);
		      writeString(_out , content);
		      chn.send("send2", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request sent with true. The reply carries NActivitys.
	    /// </summary>
	    public void getActivity() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 421933189);
		      chn.send("getActivity", baos.ToArray() , true);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// A single int id, sent with false, unlike getActivity.
	    /// </summary>
	    public void completeActivity( System.Int32 id) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -2065219736);
		      writeInt(_out , id);
		      chn.send("completeActivity", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// Header-only request. The reply carries three OutIntVal values.
	    /// </summary>
	    public void refreshResource() {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , 1007792137);
		      chn.send("refreshResource", baos.ToArray() , false);
		      freeOutStream(baos);
	    }
	    /// <summary>
	    /// An int id, then the code string, sent with true.
	    /// </summary>
	    public void activationCode( System.Int32 userHDId, System.String code) {
		      MemoryStream baos = getOutStream();
		      B2Output  _out = new B2Output(baos);
		      writeInt(_out , __uid);
		      writeInt(_out , -1344788445);
		      writeInt(_out , userHDId);
		      writeString(_out , code);
		      chn.send("activationCode", baos.ToArray() , true);
		      freeOutStream(baos);
	    }

        /// <summary>
        /// Takes an already decoded message map, reads the command code stored under key 0 and
        /// checks it against CMD. It is static, so a caller can decide whether this proxy type owns
        /// a message without having an instance.
        /// </summary>
        static public bool withIn(Hashtable map) {
			// What getInt returns when key 0 is missing is decided by MapEx; this method passes
			// the result on unchecked.
			int uid = MapEx.getInt(map, 0);
			// Membership in CMD is the entire test; no other entry of the map is inspected.
			return CMD.Contains(uid);
        }
		/// <summary>
		/// Routes a reply by its command code to the private reader that decodes it. _in must be
		/// positioned where the ReturnStatus begins, because every reader reads that first. For
		/// example, cmd 97926 goes to __onCallback_buy, which reads one ReturnStatus and calls
		/// onBuy. The handler runs on the calling thread before disp returns.
		/// </summary>
		public void disp(int cmd, B2Input _in) {
			// Each case label repeats the code that the matching request method writes as its
			// second header int.
			switch (cmd) {
				case 1984801293:
 					__onCallback_setName(_in);
 					break;
				case 458290635:
 					__onCallback_sessionTimeOut(_in);
 					break;
				case -406759758:
 					__onCallback_createNetworkProcessingTime(_in);
 					break;
				case 115456494:
 					__onCallback_randomName(_in);
 					break;
				case 200896764:
 					__onCallback_heartbeat(_in);
 					break;
				case 103149417:
 					__onCallback_login(_in);
 					break;
				case 3441010:
 					__onCallback_ping(_in);
 					break;
				case 1764628502:
 					__onCallback_deleteUser(_in);
 					break;
				case 98712316:
 					__onCallback_guide(_in);
 					break;
				case 97926:
 					__onCallback_buy(_in);
 					break;
				case 649132014:
 					__onCallback_buyDiamond(_in);
 					break;
				case -1459896140:
 					__onCallback_buyResource(_in);
 					break;
				case -797241969:
 					__onCallback_buyShield(_in);
 					break;
				case -1938690238:
 					__onCallback_buildBuilding(_in);
 					break;
				case 1259287792:
 					__onCallback_upgradeBuilding(_in);
 					break;
				case 1871393953:
 					__onCallback_buildFinish(_in);
 					break;
				case -1657056859:
 					__onCallback_moveBuilding(_in);
 					break;
				case 933071694:
 					__onCallback_cancelBuilding(_in);
 					break;
				case 591329603:
 					__onCallback_finishNow(_in);
 					break;
				case 170845038:
 					__onCallback_moveBuildings(_in);
 					break;
				case -1400977733:
 					__onCallback_buildTrap(_in);
 					break;
				case 1197587871:
 					__onCallback_sellTrap(_in);
 					break;
				case -104410466:
 					__onCallback_moveTrap(_in);
 					break;
				case -146108643:
 					__onCallback_buildObstacle(_in);
 					break;
				case -1232516301:
 					__onCallback_removeObstacle(_in);
 					break;
				case 1718702502:
 					__onCallback_removeObstacleFinish(_in);
 					break;
				case -1955436467:
 					__onCallback_cancelRemoveObstacle(_in);
 					break;
				case 1561179984:
 					__onCallback_removeObstacleFinishNow(_in);
 					break;
				case -1401466821:
 					__onCallback_buildDeco(_in);
 					break;
				case 1197098783:
 					__onCallback_sellDeco(_in);
 					break;
				case -104899554:
 					__onCallback_moveDeco(_in);
 					break;
				case -1300271013:
 					__onCallback_buildCharacter(_in);
 					break;
				case -1670317874:
 					__onCallback_buildCharacterFinish(_in);
 					break;
				case 1825002959:
 					__onCallback_cancelCharacter(_in);
 					break;
				case 1698055127:
 					__onCallback_fastBuildCharacter(_in);
 					break;
				case -481616038:
 					__onCallback_buildSpell(_in);
 					break;
				case -1582833970:
 					__onCallback_cancelSpell(_in);
 					break;
				case -1534127914:
 					__onCallback_fastBuildSpell(_in);
 					break;
				case -157864819:
 					__onCallback_buildSpellFinish(_in);
 					break;
				case -1348114324:
 					__onCallback_upgradeSpell(_in);
 					break;
				case -158932961:
 					__onCallback_upgradeSpellFinish(_in);
 					break;
				case -947199891:
 					__onCallback_upgradeCharacter(_in);
 					break;
				case -279407776:
 					__onCallback_upgradeCharacterFinish(_in);
 					break;
				case -632643715:
 					__onCallback_upgradeLvlFinishNow(_in);
 					break;
				case 1915255447:
 					__onCallback_harvestResource(_in);
 					break;
				case 111391:
 					__onCallback_pve(_in);
 					break;
				case -10004868:
 					__onCallback_findOthers(_in);
 					break;
				case -740593583:
 					__onCallback_beginAttack(_in);
 					break;
				case -1483564543:
 					__onCallback_beginAttack2(_in);
 					break;
				case -1483564542:
 					__onCallback_beginAttack3(_in);
 					break;
				case -599586566:
 					__onCallback_dropCharacter(_in);
 					break;
				case -297431918:
 					__onCallback_fireSpell(_in);
 					break;
				case -2003633082:
 					__onCallback_dropAlliance(_in);
 					break;
				case -735216434:
 					__onCallback_destroyBuilding(_in);
 					break;
				case 697027433:
 					__onCallback_harvest(_in);
 					break;
				case -1982399929:
 					__onCallback_destroyTrap(_in);
 					break;
				case 3079268:
 					__onCallback_dead(_in);
 					break;
				case 115577083:
 					__onCallback_attackFinish(_in);
 					break;
				case 103657884:
 					__onCallback_mails(_in);
 					break;
				case 406975041:
 					__onCallback_destoryTombStone(_in);
 					break;
				case -1904661447:
 					__onCallback_viewReport(_in);
 					break;
				case 1195884560:
 					__onCallback_viewUser(_in);
 					break;
				case 1099842154:
 					__onCallback_revenge(_in);
 					break;
				case -1094994984:
 					__onCallback_destroyAllianceCharacter(_in);
 					break;
				case 2036762178:
 					__onCallback_attackGetPoint(_in);
 					break;
				case -623829761:
 					__onCallback_attackSchedule(_in);
 					break;
				case -478929549:
 					__onCallback_attackEnd(_in);
 					break;
				case -1565453997:
 					__onCallback_createAlliance(_in);
 					break;
				case -1617851360:
 					__onCallback_updateAlliance(_in);
 					break;
				case -1861595878:
 					__onCallback_disbandAlliance(_in);
 					break;
				case -331585025:
 					__onCallback_searchAlliance(_in);
 					break;
				case 365772673:
 					__onCallback_joinAlliance(_in);
 					break;
				case 1117753254:
 					__onCallback_quitAlliance(_in);
 					break;
				case 1006670349:
 					__onCallback_requestAllianceReinforce(_in);
 					break;
				case -444319574:
 					__onCallback_reinforceAlliance(_in);
 					break;
				case -911331808:
 					__onCallback_viewJoinRequest(_in);
 					break;
				case -1045524288:
 					__onCallback_rejectJoinAlliance(_in);
 					break;
				case -1233653445:
 					__onCallback_getNewJoinRequest(_in);
 					break;
				case -1416797107:
 					__onCallback_agreeJoinAlliance(_in);
 					break;
				case -410122835:
 					__onCallback_getAlliance(_in);
 					break;
				case -1139166158:
 					__onCallback_refreshAlliance(_in);
 					break;
				case 1510404604:
 					__onCallback_viewAlliance(_in);
 					break;
				case 1420230893:
 					__onCallback_getAllianceEvent(_in);
 					break;
				case 624783075:
 					__onCallback_newAllianceEvent(_in);
 					break;
				case -189315266:
 					__onCallback_expelMember(_in);
 					break;
				case 976423894:
 					__onCallback_upgradeMember(_in);
 					break;
				case 1045168038:
 					__onCallback_getNeedHelps(_in);
 					break;
				case -1309250798:
 					__onCallback_getNewNeedHelps(_in);
 					break;
				case 921915353:
 					__onCallback_getNAllianceCharacters(_in);
 					break;
				case 334932314:
 					__onCallback_complateTask(_in);
 					break;
				case 133953867:
 					__onCallback_sendGlobal(_in);
 					break;
				case -577968933:
 					__onCallback_sendPrivate(_in);
 					break;
				case -737167689:
 					__onCallback_sendPrivate2(_in);
 					break;
				case 1950449253:
 					__onCallback_getChats(_in);
 					break;
				case -865959983:
 					__onCallback_getNewChats(_in);
 					break;
				case -1074324510:
 					__onCallback_getNewPrivateChats(_in);
 					break;
				case 1417963118:
 					__onCallback_getAllianceChats(_in);
 					break;
				case -662075524:
 					__onCallback_sendAllianceChats(_in);
 					break;
				case -856474662:
 					__onCallback_getNewAllianceChats(_in);
 					break;
				case -191501435:
 					__onCallback_feedback(_in);
 					break;
				case 115029:
 					__onCallback_top(_in);
 					break;
				case -1325938516:
 					__onCallback_topAlliance(_in);
 					break;
				case 1129115571:
 					__onCallback_systemSet(_in);
 					break;
				case 1362489742:
 					__onCallback_newOrder(_in);
 					break;
				case -1603052258:
 					__onCallback_getDiamond(_in);
 					break;
				case 350929298:
 					__onCallback_getOrderNotifys(_in);
 					break;
				case 1762648167:
 					__onCallback_deleteOrderNotifys(_in);
 					break;
				case 1157943411:
 					__onCallback_quickenCharacter(_in);
 					break;
				case 83118962:
 					__onCallback_quickenSpell(_in);
 					break;
				case -215622268:
 					__onCallback_quickenResource(_in);
 					break;
				case 1952444902:
 					__onCallback_getEmail(_in);
 					break;
				case -863964334:
 					__onCallback_getNewEmail(_in);
 					break;
				case -816631292:
 					__onCallback_viewed(_in);
 					break;
				case 1764372994:
 					__onCallback_deleteMail(_in);
 					break;
				case 3526536:
 					__onCallback_send(_in);
 					break;
				case 1780049462:
 					__onCallback_sendAllianceMail(_in);
 					break;
				case 109322666:
 					__onCallback_send2(_in);
 					break;
				case 421933189:
 					__onCallback_getActivity(_in);
 					break;
				case -2065219736:
 					__onCallback_completeActivity(_in);
 					break;
				case 1007792137:
 					__onCallback_refreshResource(_in);
 					break;
				case -1344788445:
 					__onCallback_activationCode(_in);
 					break;
				default:
					// Any code without a case ends up here. disp never consults CMD, so a code
					// that withIn accepted but the switch lacks still throws.
					throw new Exception(" cmd: " + cmd + " not found processor.");
			}
        }
	    /// <summary>
	    /// Every reader decodes the ReturnStatus first, then its payload objects in wire order, and
	    /// only then calls the handler with the payload first and the status last. A reply with no
	    /// payload is fully consumed once the status is read.
	    /// </summary>
	    private void __onCallback_setName( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSetName( val);
	    }
	    /// <summary>
	    /// Status-only reply; the handler receives just val.
	    /// </summary>
	    private void __onCallback_sessionTimeOut( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSessionTimeOut( val);
	    }
	    /// <summary>
	    /// Status-only reply, even though the request sent five values.
	    /// </summary>
	    private void __onCallback_createNetworkProcessingTime( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onCreateNetworkProcessingTime( val);
	    }
	    /// <summary>
	    /// The OutStrVal follows the status. Reading it first would misread both values.
	    /// </summary>
	    private void __onCallback_randomName( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      OutStrVal name = OutStrVal.readInstance(_in);
		      onRandomName( name, val);
	    }
	    /// <summary>
	    /// The NHeartBeat follows the status and is passed on as types.
	    /// </summary>
	    private void __onCallback_heartbeat( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NHeartBeat types = NHeartBeat.readInstance(_in);
		      onHeartbeat( types, val);
	    }
	    /// <summary>
	    /// Reads twenty-two objects after the status, ending with the OutIntVal passed as cdTime.
	    /// Every readInstance consumes from the same B2Input, so this order must match the remote
	    /// writer exactly; adding or dropping a read shifts every later object. If any read throws,
	    /// onLogin is never called.
	    /// </summary>
	    private void __onCallback_login( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NSession nSession = NSession.readInstance(_in);
		      NUser nUser = NUser.readInstance(_in);
		      NBuildings buildings = NBuildings.readInstance(_in);
		      NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
		      NCharacterFactorys characterFactorys = NCharacterFactorys.readInstance(_in);
		      NSpellfactorys spellfactorys = NSpellfactorys.readInstance(_in);
		      NLaboratoryfactory laboratoryfactory = NLaboratoryfactory.readInstance(_in);
		      NTraps traps = NTraps.readInstance(_in);
		      NObstacles obstacles = NObstacles.readInstance(_in);
		      NDecos decos = NDecos.readInstance(_in);
		      NCharacters characters = NCharacters.readInstance(_in);
		      NHeros heros = NHeros.readInstance(_in);
		      NSpells spells = NSpells.readInstance(_in);
		      NAttackMails attackMails = NAttackMails.readInstance(_in);
		      // NAlliance and NAllianceCharacters arrive back to back here, as they do in the
		      // findOthers, viewUser and revenge replies.
		      NAlliance alliance = NAlliance.readInstance(_in);
		      NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
		      NCharacterLvls characterLvls = NCharacterLvls.readInstance(_in);
		      NSpellLvls spellLvls = NSpellLvls.readInstance(_in);
		      NShields shields = NShields.readInstance(_in);
		      NNpcs npcs = NNpcs.readInstance(_in);
		      NTasks tasks = NTasks.readInstance(_in);
		      // Last field of the login reply. Nothing after it is read from _in.
		      OutIntVal cdTime = OutIntVal.readInstance(_in);
		      onLogin( nSession, nUser, buildings, resourceFactorys, characterFactorys, spellfactorys, laboratoryfactory, traps, obstacles, decos, characters, heros, spells, attackMails, alliance, allianceCharacters, characterLvls, spellLvls, shields, npcs, tasks, cdTime, val);
	    }
	    /// <summary>
	    /// The OutBoolVal follows the status and is handed to onPing ahead of it.
	    /// </summary>
	    private void __onCallback_ping( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      OutBoolVal outSucc = OutBoolVal.readInstance(_in);
		      onPing( outSucc, val);
	    }
	    /// <summary>
	    /// Status-only reply.
	    /// </summary>
	    private void __onCallback_deleteUser( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDeleteUser( val);
	    }
	    private void __onCallback_guide( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onGuide( val);
	    }
	    private void __onCallback_buy( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuy( val);
	    }
	    private void __onCallback_buyDiamond( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuyDiamond( val);
	    }
	    private void __onCallback_buyResource( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuyResource( val);
	    }
	    private void __onCallback_buyShield( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuyShield( val);
	    }
	    /// <summary>
	    /// Status-only reply, like every build, move and sell acknowledgement that follows.
	    /// </summary>
	    private void __onCallback_buildBuilding( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuildBuilding( val);
	    }
	    private void __onCallback_upgradeBuilding( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onUpgradeBuilding( val);
	    }
	    private void __onCallback_buildFinish( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuildFinish( val);
	    }
	    private void __onCallback_moveBuilding( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onMoveBuilding( val);
	    }
	    private void __onCallback_cancelBuilding( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onCancelBuilding( val);
	    }
	    private void __onCallback_finishNow( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onFinishNow( val);
	    }
	    /// <summary>
	    /// Status-only reply. The MoveItems data sent in the request is not echoed back.
	    /// </summary>
	    private void __onCallback_moveBuildings( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onMoveBuildings( val);
	    }
	    private void __onCallback_buildTrap( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuildTrap( val);
	    }
	    private void __onCallback_sellTrap( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSellTrap( val);
	    }
	    private void __onCallback_moveTrap( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onMoveTrap( val);
	    }
	    private void __onCallback_buildObstacle( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuildObstacle( val);
	    }
	    private void __onCallback_removeObstacle( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onRemoveObstacle( val);
	    }
	    private void __onCallback_removeObstacleFinish( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onRemoveObstacleFinish( val);
	    }
	    private void __onCallback_cancelRemoveObstacle( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onCancelRemoveObstacle( val);
	    }
	    private void __onCallback_removeObstacleFinishNow( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onRemoveObstacleFinishNow( val);
	    }
	    private void __onCallback_buildDeco( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuildDeco( val);
	    }
	    private void __onCallback_sellDeco( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSellDeco( val);
	    }
	    private void __onCallback_moveDeco( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onMoveDeco( val);
	    }
	    /// <summary>
	    /// Status-only reply. The BuildCharacter object sent in the request is not echoed back.
	    /// </summary>
	    private void __onCallback_buildCharacter( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuildCharacter( val);
	    }
	    private void __onCallback_buildCharacterFinish( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuildCharacterFinish( val);
	    }
	    private void __onCallback_cancelCharacter( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onCancelCharacter( val);
	    }
	    private void __onCallback_fastBuildCharacter( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onFastBuildCharacter( val);
	    }
	    private void __onCallback_buildSpell( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuildSpell( val);
	    }
	    private void __onCallback_cancelSpell( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onCancelSpell( val);
	    }
	    private void __onCallback_fastBuildSpell( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onFastBuildSpell( val);
	    }
	    private void __onCallback_buildSpellFinish( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBuildSpellFinish( val);
	    }
	    private void __onCallback_upgradeSpell( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onUpgradeSpell( val);
	    }
	    private void __onCallback_upgradeSpellFinish( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onUpgradeSpellFinish( val);
	    }
	    private void __onCallback_upgradeCharacter( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onUpgradeCharacter( val);
	    }
	    private void __onCallback_upgradeCharacterFinish( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onUpgradeCharacterFinish( val);
	    }
	    private void __onCallback_upgradeLvlFinishNow( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onUpgradeLvlFinishNow( val);
	    }
	    /// <summary>
	    /// Status-only reply. The surplus values sent in the request are not echoed back.
	    /// </summary>
	    private void __onCallback_harvestResource( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onHarvestResource( val);
	    }
	    /// <summary>
	    /// Seven snapshot reads after the status. There is no alliance data, unlike the findOthers
	    /// reply.
	    /// </summary>
	    private void __onCallback_pve( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NUser nUser = NUser.readInstance(_in);
		      NBuildings buildings = NBuildings.readInstance(_in);
		      NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
		      NTraps traps = NTraps.readInstance(_in);
		      NObstacles obstacles = NObstacles.readInstance(_in);
		      NDecos decos = NDecos.readInstance(_in);
		      NHeros heros = NHeros.readInstance(_in);
		      onPve( nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, val);
	    }
	    /// <summary>
	    /// Nine reads: the pve set with NAlliance and NAllianceCharacters appended at the end.
	    /// </summary>
	    private void __onCallback_findOthers( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NUser nUser = NUser.readInstance(_in);
		      NBuildings buildings = NBuildings.readInstance(_in);
		      NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
		      NTraps traps = NTraps.readInstance(_in);
		      NObstacles obstacles = NObstacles.readInstance(_in);
		      NDecos decos = NDecos.readInstance(_in);
		      NHeros heros = NHeros.readInstance(_in);
		      NAlliance alliance = NAlliance.readInstance(_in);
		      NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
		      onFindOthers( nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, alliance, allianceCharacters, val);
	    }
	    /// <summary>
	    /// Status-only reply. beginAttack, beginAttack2 and beginAttack3 each have their own
	    /// reader, but all three read only a status.
	    /// </summary>
	    private void __onCallback_beginAttack( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBeginAttack( val);
	    }
	    private void __onCallback_beginAttack2( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBeginAttack2( val);
	    }
	    private void __onCallback_beginAttack3( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onBeginAttack3( val);
	    }
	    /// <summary>
	    /// Status-only reply. From here through attackFinish, every attack step is acknowledged
	    /// with just a status.
	    /// </summary>
	    private void __onCallback_dropCharacter( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDropCharacter( val);
	    }
	    private void __onCallback_fireSpell( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onFireSpell( val);
	    }
	    private void __onCallback_dropAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDropAlliance( val);
	    }
	    private void __onCallback_destroyBuilding( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDestroyBuilding( val);
	    }
	    private void __onCallback_harvest( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onHarvest( val);
	    }
	    private void __onCallback_destroyTrap( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDestroyTrap( val);
	    }
	    private void __onCallback_dead( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDead( val);
	    }
	    private void __onCallback_attackFinish( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onAttackFinish( val);
	    }
	    /// <summary>
	    /// Decodes the same NAttackMails type that the login reply carries.
	    /// </summary>
	    private void __onCallback_mails( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAttackMails mails = NAttackMails.readInstance(_in);
		      onMails( mails, val);
	    }
	    private void __onCallback_destoryTombStone( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDestoryTombStone( val);
	    }
	    /// <summary>
	    /// The NAttackReport comes straight after the status and before the user snapshot. Two
	    /// NAllianceCharacters of the same type close the reply.
	    /// </summary>
	    private void __onCallback_viewReport( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAttackReport report = NAttackReport.readInstance(_in);
		      NUser nUser = NUser.readInstance(_in);
		      NBuildings nBuildings = NBuildings.readInstance(_in);
		      NObstacles nObstacles = NObstacles.readInstance(_in);
		      NTraps nTraps = NTraps.readInstance(_in);
		      NDecos decos = NDecos.readInstance(_in);
		      NAlliance alliance = NAlliance.readInstance(_in);
		      // First of two consecutive reads of this type; it becomes allianceCharacters.
		      NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
		      // Second read of the same type. It becomes offensiveAllianceCharacters purely by
		      // position.
		      NAllianceCharacters offensiveAllianceCharacters = NAllianceCharacters.readInstance(_in);
		      onViewReport( report, nUser, nBuildings, nObstacles, nTraps, decos, alliance, allianceCharacters, offensiveAllianceCharacters, val);
	    }
	    /// <summary>
	    /// Eight reads, including characters and their levels. It reads no traps, resource
	    /// factories or heros, unlike pve and findOthers.
	    /// </summary>
	    private void __onCallback_viewUser( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NUser nUser = NUser.readInstance(_in);
		      NBuildings nBuildings = NBuildings.readInstance(_in);
		      NObstacles nObstacles = NObstacles.readInstance(_in);
		      NDecos decos = NDecos.readInstance(_in);
		      NCharacters characters = NCharacters.readInstance(_in);
		      NCharacterLvls characterLvls = NCharacterLvls.readInstance(_in);
		      NAlliance alliance = NAlliance.readInstance(_in);
		      NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
		      onViewUser( nUser, nBuildings, nObstacles, decos, characters, characterLvls, alliance, allianceCharacters, val);
	    }
	    /// <summary>
	    /// Eight reads: the findOthers set without NHeros.
	    /// </summary>
	    private void __onCallback_revenge( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NUser nUser = NUser.readInstance(_in);
		      NBuildings buildings = NBuildings.readInstance(_in);
		      NResourceFactorys resourceFactorys = NResourceFactorys.readInstance(_in);
		      NTraps traps = NTraps.readInstance(_in);
		      NObstacles obstacles = NObstacles.readInstance(_in);
		      NDecos decos = NDecos.readInstance(_in);
		      NAlliance alliance = NAlliance.readInstance(_in);
		      NAllianceCharacters allianceCharacters = NAllianceCharacters.readInstance(_in);
		      onRevenge( nUser, buildings, resourceFactorys, traps, obstacles, decos, alliance, allianceCharacters, val);
	    }
	    /// <summary>
	    /// Status-only reply.
	    /// </summary>
	    private void __onCallback_destroyAllianceCharacter( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDestroyAllianceCharacter( val);
	    }
	    private void __onCallback_attackGetPoint( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onAttackGetPoint( val);
	    }
	    private void __onCallback_attackSchedule( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onAttackSchedule( val);
	    }
	    private void __onCallback_attackEnd( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onAttackEnd( val);
	    }
	    /// <summary>
	    /// Reads one NAlliance after the status.
	    /// </summary>
	    private void __onCallback_createAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAlliance alliance = NAlliance.readInstance(_in);
		      onCreateAlliance( alliance, val);
	    }
	    private void __onCallback_updateAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onUpdateAlliance( val);
	    }
	    private void __onCallback_disbandAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDisbandAlliance( val);
	    }
	    /// <summary>
	    /// Reads the plural NAlliances type; the other alliance readers read a single NAlliance.
	    /// </summary>
	    private void __onCallback_searchAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAlliances alliance = NAlliances.readInstance(_in);
		      onSearchAlliance( alliance, val);
	    }
	    private void __onCallback_joinAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onJoinAlliance( val);
	    }
	    private void __onCallback_quitAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onQuitAlliance( val);
	    }
	    private void __onCallback_requestAllianceReinforce( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onRequestAllianceReinforce( val);
	    }
	    private void __onCallback_reinforceAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onReinforceAlliance( val);
	    }
	    /// <summary>
	    /// Reads NJoinAllianceRequests after the status.
	    /// </summary>
	    private void __onCallback_viewJoinRequest( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NJoinAllianceRequests requests = NJoinAllianceRequests.readInstance(_in);
		      onViewJoinRequest( requests, val);
	    }
	    private void __onCallback_rejectJoinAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onRejectJoinAlliance( val);
	    }
	    /// <summary>
	    /// Decodes the same NJoinAllianceRequests type as the viewJoinRequest reader.
	    /// </summary>
	    private void __onCallback_getNewJoinRequest( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NJoinAllianceRequests requests = NJoinAllianceRequests.readInstance(_in);
		      onGetNewJoinRequest( requests, val);
	    }
	    private void __onCallback_agreeJoinAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onAgreeJoinAlliance( val);
	    }
	    /// <summary>
	    /// getAlliance, refreshAlliance and viewAlliance readers share this shape. Only the handler
	    /// they call differs.
	    /// </summary>
	    private void __onCallback_getAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAlliance alliance = NAlliance.readInstance(_in);
		      onGetAlliance( alliance, val);
	    }
	    private void __onCallback_refreshAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAlliance alliance = NAlliance.readInstance(_in);
		      onRefreshAlliance( alliance, val);
	    }
	    private void __onCallback_viewAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAlliance alliance = NAlliance.readInstance(_in);
		      onViewAlliance( alliance, val);
	    }
	    /// <summary>
	    /// Reads NAllianceEvents; newAllianceEvent decodes the same type.
	    /// </summary>
	    private void __onCallback_getAllianceEvent( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAllianceEvents events = NAllianceEvents.readInstance(_in);
		      onGetAllianceEvent( events, val);
	    }
	    private void __onCallback_newAllianceEvent( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAllianceEvents events = NAllianceEvents.readInstance(_in);
		      onNewAllianceEvent( events, val);
	    }
	    private void __onCallback_expelMember( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onExpelMember( val);
	    }
	    private void __onCallback_upgradeMember( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onUpgradeMember( val);
	    }
	    /// <summary>
	    /// Reads NeedHelpRequests; getNewNeedHelps decodes the same type.
	    /// </summary>
	    private void __onCallback_getNeedHelps( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NeedHelpRequests requests = NeedHelpRequests.readInstance(_in);
		      onGetNeedHelps( requests, val);
	    }
	    private void __onCallback_getNewNeedHelps( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NeedHelpRequests requests = NeedHelpRequests.readInstance(_in);
		      onGetNewNeedHelps( requests, val);
	    }
	    /// <summary>
	    /// Reads NAllianceCharacters into cs.
	    /// </summary>
	    private void __onCallback_getNAllianceCharacters( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NAllianceCharacters cs = NAllianceCharacters.readInstance(_in);
		      onGetNAllianceCharacters( cs, val);
	    }
	    private void __onCallback_complateTask( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onComplateTask( val);
	    }
	    private void __onCallback_sendGlobal( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSendGlobal( val);
	    }
	    private void __onCallback_sendPrivate( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSendPrivate( val);
	    }
	    private void __onCallback_sendPrivate2( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSendPrivate2( val);
	    }
	    /// <summary>
	    /// The chat-list readers all decode NChats. The case in disp that led here is the only
	    /// thing that says which list arrived.
	    /// </summary>
	    private void __onCallback_getChats( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NChats chats = NChats.readInstance(_in);
		      onGetChats( chats, val);
	    }
	    private void __onCallback_getNewChats( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NChats chats = NChats.readInstance(_in);
		      onGetNewChats( chats, val);
	    }
	    private void __onCallback_getNewPrivateChats( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NChats chats = NChats.readInstance(_in);
		      onGetNewPrivateChats( chats, val);
	    }
	    private void __onCallback_getAllianceChats( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NChats chats = NChats.readInstance(_in);
		      onGetAllianceChats( chats, val);
	    }
	    /// <summary>
	    /// Status-only reply to a sent alliance chat message.
	    /// </summary>
	    private void __onCallback_sendAllianceChats( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSendAllianceChats( val);
	    }
	    private void __onCallback_getNewAllianceChats( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NChats chats = NChats.readInstance(_in);
		      onGetNewAllianceChats( chats, val);
	    }
	    private void __onCallback_feedback( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onFeedback( val);
	    }
	    /// <summary>
	    /// Reads NTopUsers after the status.
	    /// </summary>
	    private void __onCallback_top( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NTopUsers topUser = NTopUsers.readInstance(_in);
		      onTop( topUser, val);
	    }
	    /// <summary>
	    /// The decoded NTopAlliances goes into a variable named topUser and is passed to
	    /// onTopAlliance.
	    /// </summary>
	    private void __onCallback_topAlliance( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NTopAlliances topUser = NTopAlliances.readInstance(_in);
		      onTopAlliance( topUser, val);
	    }
	    private void __onCallback_systemSet( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSystemSet( val);
	    }
	    /// <summary>
	    /// The OutIntVal after the status becomes orderId.
	    /// </summary>
	    private void __onCallback_newOrder( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      OutIntVal orderId = OutIntVal.readInstance(_in);
		      onNewOrder( orderId, val);
	    }
	    /// <summary>
	    /// Decodes NOrderNotifys, the same type the getOrderNotifys reader reads.
	    /// </summary>
	    private void __onCallback_getDiamond( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NOrderNotifys notifys = NOrderNotifys.readInstance(_in);
		      onGetDiamond( notifys, val);
	    }
	    private void __onCallback_getOrderNotifys( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NOrderNotifys notifys = NOrderNotifys.readInstance(_in);
		      onGetOrderNotifys( notifys, val);
	    }
	    private void __onCallback_deleteOrderNotifys( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDeleteOrderNotifys( val);
	    }
	    private void __onCallback_quickenCharacter( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onQuickenCharacter( val);
	    }
	    private void __onCallback_quickenSpell( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onQuickenSpell( val);
	    }
	    private void __onCallback_quickenResource( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onQuickenResource( val);
	    }
	    /// <summary>
	    /// Reads NMails; getNewEmail decodes the same type.
	    /// </summary>
	    private void __onCallback_getEmail( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NMails mails = NMails.readInstance(_in);
		      onGetEmail( mails, val);
	    }
	    private void __onCallback_getNewEmail( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NMails mails = NMails.readInstance(_in);
		      onGetNewEmail( mails, val);
	    }
	    private void __onCallback_viewed( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onViewed( val);
	    }
	    private void __onCallback_deleteMail( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onDeleteMail( val);
	    }
	    private void __onCallback_send( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSend( val);
	    }
	    private void __onCallback_sendAllianceMail( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSendAllianceMail( val);
	    }
	    private void __onCallback_send2( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onSend2( val);
	    }
	    /// <summary>
	    /// Reads NActivitys after the status.
	    /// </summary>
	    private void __onCallback_getActivity( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      NActivitys activitys = NActivitys.readInstance(_in);
		      onGetActivity( activitys, val);
	    }
	    private void __onCallback_completeActivity( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onCompleteActivity( val);
	    }
	    /// <summary>
	    /// Three OutIntVal reads in the order gold, elixir, diamond. They share one type, so
	    /// reordering them here would deliver the wrong amounts with no decoding error.
	    /// </summary>
	    private void __onCallback_refreshResource( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      OutIntVal gold = OutIntVal.readInstance(_in);
		      OutIntVal elixir = OutIntVal.readInstance(_in);
		      OutIntVal diamond = OutIntVal.readInstance(_in);
		      onRefreshResource( gold, elixir, diamond, val);
	    }
	    /// <summary>
	    /// Status-only reply; activationCode is the last case in disp.
	    /// </summary>
	    private void __onCallback_activationCode( B2Input _in) {
		      ReturnStatus val = ReturnStatus.readInstance(_in);
		      onActivationCode( val);
	    }

	}
}

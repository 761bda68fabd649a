/*
 * Receives the server's replies to remote calls made through the base class and turns them into
 * client state and UI events. Most handlers pass the reply's ReturnStatus (succ and msg) to
 * NPanelManager.topPanel.onNetwork along with an event name, and the current top panel reacts to
 * it. Many handlers have empty bodies and drop their reply. Handlers that carry data first convert
 * the network objects with ObjTransto. They then store the result on StorageStruct.my (the
 * player's own data) or on a fresh StorageStruct.targert (another base), and only then notify the
 * panel, so the panel reads state that is already updated. onLogin also stores the session key and
 * starts HeartBeat, whose replies come back through onHeartbeat.
 */
using System;
using CocService;
using System.IO;
using UnityEngine;
using System.Collections;

/// <summary>
/// Concrete callback set for CallCocServiceI. The TcpChannel is handed straight to the base
/// constructor, and this class keeps no fields of its own.
/// </summary>
public class CocServiceImpl : CallCocServiceI {
	public CocServiceImpl(TcpChannel chn):base(chn) { }
	/// <summary>
	/// Returns a new MemoryStream on every call, with no pooling. Each stream taken here is meant
	/// to be handed back through freeOutStream.
	/// </summary>
	public override MemoryStream getOutStream() {
		return new MemoryStream();
	}
	/// <summary>
	/// Closes and disposes a stream obtained from getOutStream, so the caller must not touch it
	/// afterwards.
	/// </summary>
	public override void freeOutStream(MemoryStream baos) {
		baos.Close();
		baos.Dispose();
	}
	/// <summary>
	/// Reads nothing from the input, so this object adds no state of its own to the stream.
	/// </summary>
	public override void readObject(Toolkit.B2Input input) {
	}

	public override void writeObject(Toolkit.B2Output output) {
	}

	/// <summary>
	/// Logs the exception to the Unity console through Debug.LogError.
	/// </summary>
	public void onError(Exception e) {
		Debug.LogError(e);
		try{
			
		}catch(Exception e2){
		}	
	}

	/// <summary>
	/// Like the other empty handlers below, this takes the reply and neither changes state nor
	/// notifies any panel.
	/// </summary>
	public override void onPing(OutBoolVal outSucc, ReturnStatus val) {

	}

	public override void onBuildCharacter(ReturnStatus val) {

	}

	public override void onCancelBuilding(ReturnStatus val) {
	}

	public override void onCancelCharacter(ReturnStatus val) {
	}

	public override void onMoveBuilding(ReturnStatus val) {
		
	}

	public override void onBuildDeco(ReturnStatus val) {
		
	}

	public override void onBuildObstacle(ReturnStatus val) {
		
	}

	public override void onBuildTrap(ReturnStatus val) {
		
	}

	public override void onMoveDeco(ReturnStatus val) {
		
	}

	public override void onMoveTrap(ReturnStatus val) {
		
	}

	public override void onSellDeco(ReturnStatus val) {
		
	}

	public override void onSellTrap(ReturnStatus val) {
		
	}

	public override void onBuildSpell(ReturnStatus val) {
	}

	public override void onCancelSpell(ReturnStatus val) {
	}

	public override void onFastBuildCharacter(ReturnStatus val) {
			// The string is the key the top panel uses to tell replies apart, and it need not
			// match the handler name: here onFastBuildCharacter raises "fastFinishTrainArmy".
			// Renaming either side breaks the pairing.
			NPanelManager.topPanel.onNetwork("fastFinishTrainArmy", val.succ, val.msg);
	}

	public override void onFastBuildSpell(ReturnStatus val) {
	}

	public override void onHarvestResource(ReturnStatus val) {
	}

	public override void onBeginAttack(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("beginAttackBack", val.succ, val.msg);
	}

	public override void onBuyShield(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("shopBuyShieldBack", val.succ, val.msg);
	}

	public override void onDestroyBuilding(ReturnStatus val) {
	}

	public override void onDestroyTrap(ReturnStatus val) {
	}

	public override void onFireSpell(ReturnStatus val) {
	}

	public override void onJoinAlliance(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("onJoinAlliance", val.succ, val.msg);
	}

	public override void onQuitAlliance(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("onQuitAlliance", val.succ, val.msg);
	}

	public override void onReinforceAlliance(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("onReinforceAlliance", val.succ, val.msg);
	}

	public override void onRequestAllianceReinforce(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("onRequestAllianceReinforce", val.succ, val.msg);
	}

	public override void onHeartbeat(NHeartBeat types, ReturnStatus val) {
			// Forwards the heartbeat payload to HeartBeat.callback and ignores the status. No
			// panel event is raised for heartbeats.
			HeartBeat.callback (types);
	}

	public override void onCreateNetworkProcessingTime(ReturnStatus val) {
	}

	public override void onBuildFinish(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("finishBuild", val.succ, val.msg);
	}

	public override void onFinishNow(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("finishNow", val.succ, val.msg);
	}

	public override void onBuildSpellFinish(ReturnStatus val) {
	}

	public override void onCancelRemoveObstacle(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("cancelRemoveObsFinished", val.succ, val.msg);
	}

	public override void onRemoveObstacleFinish(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("removeObsFinished", val.succ, val.msg);
	}

	public override void onHarvest(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("endAttackHarvest", val.succ, val.msg);
	}

	public override void onBuildCharacterFinish(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("finishOneNewArmy", val.succ, val.msg);
	}

	public override void onAttackFinish(ReturnStatus val) {
	}

	public override void onSearchAlliance(NAlliances alliance, ReturnStatus val) {
			// The converted search result replaces any earlier searchAllians list before the panel
			// is told, so the panel shows only the latest search.
			StorageStruct.my.searchAllians=ObjTransto.toStAlliances(alliance);
			
			NPanelManager.topPanel.onNetwork("onSearchAlliance", val.succ, val.msg);
	}

	public override void onUpgradeCharacterFinish(ReturnStatus val) {
	}

	public override void onUpgradeCharacter(ReturnStatus val) {
	}

	public override void onUpgradeSpellFinish(ReturnStatus val) {
	}

	public override void onUpgradeSpell(ReturnStatus val) {
	}

	public override void onSessionTimeOut(ReturnStatus val) {
	}

	public override void onBuy(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("shopBuy", val.succ, val.msg);
	}

	public override void onDeleteUser(ReturnStatus val) {
	}

	public override void onDropCharacter(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("dropArmyBack", val.succ, val.msg);
	}

	public override void onBuyDiamond(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("shopBuyDiamondBack", val.succ, val.msg);
	}

	public override void onBuyResource(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("shopBuyResourceBack", val.succ, val.msg);
	}

	public override void onUpgradeBuilding(ReturnStatus val) {
	}

	public override void onRemoveObstacle(ReturnStatus val) {
	}

	public override void onBuildBuilding(ReturnStatus val) {
	}

	public override void onRemoveObstacleFinishNow(ReturnStatus val) {
	}

	public override void onComplateTask(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onComplateTaskBack", val.succ, val.msg);
	}

	public override void onUpgradeLvlFinishNow(ReturnStatus val) {
	}

	public override void onGetChats(NChats chats, ReturnStatus val) {
		StorageStruct.my.chats = ObjTransto.toChats(chats);
		
		NPanelManager.topPanel.onNetwork("onGetChatsBack", val.succ, val.msg);
	}

	public override void onGetNewChats(NChats chats, ReturnStatus val) {
		// New chats are not appended here. Whatever toNewChats returns becomes
		// StorageStruct.my.chats, which is the same field written by the full, private and
		// alliance chat handlers.
		StorageStruct.my.chats=ObjTransto.toNewChats(chats);
		
		NPanelManager.topPanel.onNetwork("onGetNewChatsBack", val.succ, val.msg);
	}

	public override void onSendGlobal(ReturnStatus val) {
	}

	public override void onDead(ReturnStatus val) {

	}

	public override void onMails(NAttackMails mails, ReturnStatus val) {
		
		// attackMails is stored first. beFigthed is then built from the raw mails and
		// StorageStruct.my.lastLoadingTime, so lastLoadingTime must already hold the value the
		// split should use.
		StorageStruct.my.attackMails = ObjTransto.toStAttackMails(mails);

		StorageStruct.my.beFigthed = ObjTransto.toBeFightedData (mails, StorageStruct.my.lastLoadingTime);
		
		NPanelManager.topPanel.onNetwork("mailsBack", val.succ, val.msg);
	}

	public override void onDestoryTombStone(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onDestoryTombStone", val.succ, val.msg);
	}

	public override void onCreateAlliance(NAlliance alliance, ReturnStatus val) {
		// A created alliance becomes the player's own alliance, the same field that
		// onRefreshAlliance overwrites later.
		StorageStruct.my.alliance = ObjTransto.toStAlliance(alliance);
		
		NPanelManager.topPanel.onNetwork("onCreateAlliance", val.succ, val.msg);
	}

	public override void onSystemSet(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("onSystemSetBack", val.succ, val.msg);
	}

	public override void onTop(NTopUsers topUser, ReturnStatus val) {
			StorageStruct.my.playerTops = ObjTransto.toPlayerTops(topUser);
			
			NPanelManager.topPanel.onNetwork("onPlayerTopsBack", val.succ, val.msg);
	}

	public override void onPve(NUser nUser, NBuildings buildings,
			NResourceFactorys resourceFactorys, NTraps traps,
			NObstacles obstacles, NDecos decos, NHeros heros, ReturnStatus val) {
			// Every PvE reply replaces the previous target object instead of reusing it. Any code
			// still holding the old StorageStruct.targert keeps the old data.
			StorageStruct.targert=new StUser();
			// isPVE is set on the new object before toUser fills the rest in place. Null is passed
			// for the two alliance arguments.
			StorageStruct.targert.isPVE = true;
			ObjTransto.toUser(nUser, buildings, resourceFactorys, traps,
					obstacles, decos, heros, null, null, StorageStruct.targert);
			NPanelManager.topPanel.onNetwork("onPveBack", val.succ, val.msg);
	}

	public override void onFeedback(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onFeedbackBack", val.succ, val.msg);
	}

	public override void onLogin(NSession nSession, NUser nUser,
			NBuildings buildings, NResourceFactorys resourceFactorys,
			NCharacterFactorys characterFactorys, NSpellfactorys spellfactorys,
			NLaboratoryfactory laboratoryfactory, NTraps traps,
			NObstacles obstacles, NDecos decos, NCharacters characters,
			NHeros heros, NSpells spells, NAttackMails attackMails,
			NAlliance alliance, NAllianceCharacters allianceCharacters,
			NCharacterLvls characterLvls, NSpellLvls spellLvls,
			NShields shields, NNpcs npcs, NTasks tasks, OutIntVal cdTime, ReturnStatus val) {
		
		// A succ of zero or more counts as success. With a negative value the session key, player
		// data and heartbeat are all left alone, but the panel is still notified.
		if (val.succ >= 0) {
			// The session key goes into a static on the base class, so it is shared by every
			// instance and replaces any earlier session.
			CocService.CallCocServiceI.__uid = nSession.sessionKey;
			// Player data is loaded only when no cooldown is pending. For example, cdTime.val 30
			// leaves StorageStruct.my untouched while the heartbeat still starts, whereas 0 or a
			// negative value loads everything.
			if (cdTime.val <= 0) {
				ObjTransto.toUser(nUser, buildings, resourceFactorys,
						characterFactorys, traps, obstacles, decos, characters,
						heros, spells, attackMails, alliance,
						allianceCharacters, characterLvls, spellLvls,
						spellfactorys, laboratoryfactory, shields, null, npcs, tasks,
						StorageStruct.my);
			}
			
			// The heartbeat starts on every successful login, whether or not the player data was
			// loaded.
			HeartBeat.start();

		}
		
		// The payload is the cooldown value, not msg. The panel receives it on both success and
		// failure, so it can show a wait time.
		NPanelManager.topPanel.onNetwork("onLogin", val.succ, cdTime.val);
	}

	public override void onNewOrder(OutIntVal orderId, ReturnStatus val) {
			// The new order id is sent as the payload in place of msg.
			NPanelManager.topPanel.onNetwork("onGetNewOrderIdBack", val.succ, orderId.val);
	}

	public override void onGuide(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onGuideTaskBack", val.succ, val.msg);
	}

	public override void onSetName(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onSetNameBack", val.succ, val.msg);
	}

	public override void onQuickenCharacter(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("onQuickenCharacterBack", val.succ, val.msg);
	}

	public override void onQuickenResource(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("onQuickenResourceBack", val.succ, val.msg);
	}

	public override void onQuickenSpell(ReturnStatus val) {
			NPanelManager.topPanel.onNetwork("onQuickenSpellBack", val.succ, val.msg);
	}

	public override void onSendPrivate(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onSendPrivateBack", val.succ, val.msg);
	}

	public override void onGetNewPrivateChats(NChats chats, ReturnStatus val) {
		StorageStruct.my.chats = ObjTransto.toNewChats(chats);
		
		NPanelManager.topPanel.onNetwork("onGetNewPrivateChats", val.succ, val.msg);
	}

	public override void onRandomName(OutStrVal name, ReturnStatus val) {
		
		// The generated name is sent as the payload instead of msg.
		NPanelManager.topPanel.onNetwork("onRandomNameBack", val.succ, name.val);
	}

	public override void onDeleteMail(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onDeleteMailBack", val.succ, val.msg);
	}

	public override void onSend(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onSendEmailBack", val.succ, val.msg);
	}

	public override void onViewed(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onViewedEmailBack", val.succ, val.msg);
	}

	public override void onGetEmail(NMails mails, ReturnStatus val) {
		
		// toUserMails fills the mails into StorageStruct.my itself rather than returning a value
		// to assign.
		ObjTransto.toUserMails(StorageStruct.my, mails);
		
		NPanelManager.topPanel.onNetwork("onGetEmailBack", val.succ, val.msg);
	}

	public override void onSend2(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onSendEmailBack", val.succ, val.msg);
	}

	public override void onSendPrivate2(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onSendPrivateBack", val.succ, val.msg);
	}

	public override void onGetNewEmail(NMails mails, ReturnStatus val) {
		
		ObjTransto.toUserMails(StorageStruct.my, mails);
		
		NPanelManager.topPanel.onNetwork("onGetNewEmail", val.succ, val.msg);
	}

	public override void onCompleteActivity(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onCompleteActivity", val.succ, val.msg);
	}

	public override void onGetActivity(NActivitys activitys, ReturnStatus val) {
		
		StorageStruct.my.activitys = ObjTransto.toStActivitys(activitys);
		
		NPanelManager.topPanel.onNetwork("onGetActivity", val.succ, val.msg);
	}

	public override void onAgreeJoinAlliance(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onAgreeJoinAlliance", val.succ, val.msg);
	}

	public override void onGetAlliance(NAlliance alliance, ReturnStatus val) {
	}

	public override void onRejectJoinAlliance(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onRejectJoinAlliance", val.succ, val.msg);
	}

	public override void onViewAlliance(NAlliance alliance, ReturnStatus val) {
		
		StorageStruct.my.visitAlliance = ObjTransto.toStAlliance(alliance);
		
		NPanelManager.topPanel.onNetwork("onViewAlliance", val.succ, val.msg);
	}

	public override void onViewJoinRequest(NJoinAllianceRequests requests,
			ReturnStatus val) {
		
		// The current request list and the incoming requests both go to toStJoinClanRequests.
		// Whether they are merged or replaced is decided there, and the result is stored back.
		// onGetNewJoinRequest follows the same pattern.
		StorageStruct.my.clanJoinRequests = ObjTransto.toStJoinClanRequests(
				StorageStruct.my.clanJoinRequests, requests);
		
		NPanelManager.topPanel.onNetwork("onViewJoinRequest", val.succ, val.msg);
	}

	public override void onDisbandAlliance(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onDisbandAlliance", val.succ, val.msg);
	}

	public override void onTopAlliance(NTopAlliances topUser, ReturnStatus val) {
		
		StorageStruct.my.clanTops = ObjTransto.toClanTops(topUser);
		
		NPanelManager.topPanel.onNetwork("onTopAlliance", val.succ, val.msg);
	}

	public override void onGetNewJoinRequest(NJoinAllianceRequests requests,
			ReturnStatus val) {
		
		StorageStruct.my.clanJoinRequests = ObjTransto.toStJoinClanRequests(
				StorageStruct.my.clanJoinRequests, requests);
		
		NPanelManager.topPanel.onNetwork("onGetNewJoinRequest", val.succ, val.msg);
	}

	public override void onGetAllianceEvent(NAllianceEvents events,
			ReturnStatus val) {
		
		// Alliance events use the same pass-in-and-store-back pattern with the existing clanEvents
		// list, in both the full and the new-event handler.
		StorageStruct.my.clanEvents = ObjTransto.toStClanEvents(
				StorageStruct.my.clanEvents, events);
		
		NPanelManager.topPanel.onNetwork("onGetAllianceEvent", val.succ, val.msg);
	}

	public override void onNewAllianceEvent(NAllianceEvents events,
			ReturnStatus val) {
		
		StorageStruct.my.clanEvents = ObjTransto.toStClanEvents(
				StorageStruct.my.clanEvents, events);
		
		NPanelManager.topPanel.onNetwork("onNewAllianceEvent", val.succ, val.msg);
	}

	public override void onRefreshAlliance(NAlliance alliance, ReturnStatus val) {
		
		StorageStruct.my.alliance = ObjTransto.toStAlliance(alliance);
		
		NPanelManager.topPanel.onNetwork("onRefreshAlliance", val.succ, val.msg);
	}

	public override void onExpelMember(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onExpelMember", val.succ, val.msg);
	}

	public override void onUpgradeMember(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onUpgradeMember", val.succ, val.msg);
	}

	public override void onGetAllianceChats(NChats chats, ReturnStatus val) {
		StorageStruct.my.chats = ObjTransto.toNewChats(chats);
		
		NPanelManager.topPanel.onNetwork("onGetAllianceChats", val.succ, val.msg);
	}

	public override void onGetNewAllianceChats(NChats chats, ReturnStatus val) {
		StorageStruct.my.chats = ObjTransto.toNewChats(chats);
		
		NPanelManager.topPanel.onNetwork("onGetNewAllianceChats", val.succ, val.msg);
	}

	public override void onSendAllianceChats(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onSendAllianceChats", val.succ, val.msg);
	}

	public override void onGetNAllianceCharacters(NAllianceCharacters cs,
			ReturnStatus val) {
		
		// Alliance troops are combined with the current allianceCharacters through ObjTransto, and
		// the result is written back before the panel is told.
		StorageStruct.my.allianceCharacters=ObjTransto.toStAllianceCharacters(StorageStruct.my.allianceCharacters, cs);
		
		NPanelManager.topPanel.onNetwork("onGetNAllianceCharacters", val.succ, val.msg);		
	}

	public override void onGetNeedHelps(NeedHelpRequests requests,
			ReturnStatus val) {
		
		// Help requests follow the same pattern with clanRequestTroops, both here and in
		// onGetNewNeedHelps.
		StorageStruct.my.clanRequestTroops=ObjTransto.toStClanRequestTroops(StorageStruct.my.clanRequestTroops, requests);
		
		NPanelManager.topPanel.onNetwork("onGetNeedHelps", val.succ, val.msg);
	}

	public override void onGetNewNeedHelps(NeedHelpRequests requests,
			ReturnStatus val) {
		
		StorageStruct.my.clanRequestTroops=ObjTransto.toStClanRequestTroops(StorageStruct.my.clanRequestTroops, requests);
		
		NPanelManager.topPanel.onNetwork("onGetNewNeedHelps", val.succ, val.msg);
	}

	public override void onDropAlliance(ReturnStatus val) {
	}

	public override void onFindOthers(NUser nUser, NBuildings buildings,
			NResourceFactorys resourceFactorys, NTraps traps,
			NObstacles obstacles, NDecos decos, NHeros heros,
			NAlliance alliance, NAllianceCharacters allianceCharacters,
			ReturnStatus val) {
			// A found opponent replaces the target, including its heroes, alliance and alliance
			// troops. isPVE is left at whatever a new StUser holds by default.
			StorageStruct.targert=new StUser();
			ObjTransto.toUser(nUser, buildings, resourceFactorys, traps,
					obstacles, decos, heros, alliance, allianceCharacters,
					StorageStruct.targert);
			
			NPanelManager.topPanel.onNetwork("onFindOthers", val.succ, val.msg);
	}

	public override void onRevenge(NUser nUser, NBuildings buildings,
			NResourceFactorys resourceFactorys, NTraps traps,
			NObstacles obstacles, NDecos decos, NAlliance alliance,
			NAllianceCharacters allianceCharacters, ReturnStatus val) {
			StorageStruct.targert=new StUser();
			// Revenge uses the same toUser overload as onFindOthers but passes null for heroes.
			ObjTransto.toUser(nUser, buildings, resourceFactorys, traps,
					obstacles, decos, null, alliance, allianceCharacters,
					StorageStruct.targert);
			
			NPanelManager.topPanel.onNetwork("onRevengeBack", val.succ, val.msg);
	}

	public override void onViewUser(NUser nUser, NBuildings nBuildings,
			NObstacles nObstacles, NDecos decos, NCharacters characters,
			NCharacterLvls characterLvls, NAlliance alliance,
			NAllianceCharacters allianceCharacters, ReturnStatus val) {
			StorageStruct.targert=new StUser();
			// Visiting uses a different toUser overload. It takes characters and their levels but
			// has no resource factories or traps.
			ObjTransto.toUser(nUser, nBuildings, nObstacles, decos, characters,
					characterLvls, alliance, allianceCharacters,
					StorageStruct.targert);
			
			NPanelManager.topPanel.onNetwork("visitTargetBack", val.succ, val.msg);
	}

	public override void onUpdateAlliance(ReturnStatus val) {
		
		NPanelManager.topPanel.onNetwork("onUpdateAlliance", val.succ, val.msg);
	}

	public override void onDestroyAllianceCharacter(ReturnStatus val) {
	}

	public override void onViewReport(NAttackReport report, NUser nUser,
			NBuildings nBuildings, NObstacles nObstacles, NTraps nTraps,
			NDecos decos, NAlliance alliance,
			NAllianceCharacters allianceCharacters,
			NAllianceCharacters offensiveAllianceCharacters, ReturnStatus val) {
			StorageStruct.targert=new StUser();
			// Replays pass the attack report plus the alliance troops of both defender and
			// attacker. Null is passed for resource factories and heroes.
			ObjTransto.toUser(nUser, nBuildings, null, nTraps, nObstacles,
					decos, null, alliance, allianceCharacters,
					offensiveAllianceCharacters, report, StorageStruct.targert);
			
			NPanelManager.topPanel.onNetwork("replayTargetBack", val.succ, val.msg);
	}

	public override void onRefreshResource(OutIntVal gold, OutIntVal elixir,
			OutIntVal diamond, ReturnStatus val) {
		
		// The three resource values are packed in a fixed order, gold, elixir, diamond, which the
		// panel must index the same way. For example, gold 500, elixir 200 and diamond 10 become
		// {500, 200, 10}.
		NPanelManager.topPanel.onNetwork("onRefreshResource", val.succ, new int[]{gold.val,elixir.val,diamond.val});
	}

	public override void onGetDiamond(NOrderNotifys notifys, ReturnStatus val) {
		// The converted notifications are sent to the panel as the payload and are not stored on
		// StorageStruct.
		ArrayList a = ObjTransto.toOrderNotifys(notifys);
		
		NPanelManager.topPanel.onNetwork("onGetDiamondBack", val.succ, a);
	}

	public override void onDeleteOrderNotifys(ReturnStatus val) {
		
		// The status code is passed as both the result and the payload.
		NPanelManager.topPanel.onNetwork("onDeleteOrderNotifys", val.succ, val.succ);
	}

	public override void onGetOrderNotifys(NOrderNotifys notifys, ReturnStatus val) {
		ArrayList a = ObjTransto.toOrderNotifys(notifys);
		
		NPanelManager.topPanel.onNetwork("onGetOrderNotifys", val.succ, a);
	}

	public override void onAttackGetPoint(ReturnStatus val) {
	}

	public override void onAttackSchedule(ReturnStatus val) {
	}

	public override void onAttackEnd(ReturnStatus val) {
	}

	public override void onBeginAttack2(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork("onBeginAttack2", val.succ, val.msg);
	}
	
	public override void onBeginAttack3(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork("onBeginAttack3", val.succ, val.msg);
	}

	public override void onSendAllianceMail(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork("onSendAllianceMail", val.succ, val.msg);
	}

	public override void onMoveBuildings(ReturnStatus val) {
	}

	public override void onActivationCode(ReturnStatus val) {
		NPanelManager.topPanel.onNetwork("onActivationCode", val.succ, val.msg);
	}
}

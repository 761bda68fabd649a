using UnityEngine;
using pumpkin.events;

/// <summary>
/// Drives the SWF sprite of a troop, worker or villager, the unit counterpart of SRole. Symbols are
/// named facing + action + "_" + level, e.g. "RightRun_1"; only right-facing art exists, so left
/// facings turn the sprite 180 degrees about Y. A clip that does not loop reports its end once
/// through the finish callback.
/// </summary>
public class ERole : MonoBehaviour {

	public enum Action {
		idle,
		run,
		attack,
		jump,
		cheer,
		trap
	}

	/// <summary>
	/// Height of the sprite's lift over a wall, in local units.
	/// </summary>
	private const float jumpHeight = 20f;

	/// <summary>
	/// Local position of the sprite on the ground.
	/// </summary>
	public Vector3 m_pos;
	/// <summary>
	/// Local position of the sprite while it jumps.
	/// </summary>
	public Vector3 m_jumpPos;

	private MovieClipBehaviour _movieClip;
	private pumpkin.display.MovieClip mc;
	private int lev = 1;
	private string characterName = string.Empty;
	private CallbackNoneParam eachFrameCallback;
	private CallbackNoneParam finishCallback;
	private bool isListening;
	/// <summary>
	/// Symbol now showing; empty after resetAttackType, so the next action starts its clip afresh.
	/// </summary>
	private string curSymbol = string.Empty;
	private bool isEndReported;
	private string facing = "Right";
	private bool isMirrored;

	public MovieClipBehaviour movieclip {
		get {
			if (_movieClip == null) {
				_movieClip = GetComponent<MovieClipBehaviour>();
				if (_movieClip == null) {
					_movieClip = gameObject.AddComponent<MovieClipBehaviour>();
				}
			}
			return _movieClip;
		}
	}

	void Awake() {
		// Positions left unset take the sprite's place in the unit as the ground position.
		if (m_pos == Vector3.zero && m_jumpPos == Vector3.zero) {
			m_pos = transform.localPosition;
			m_jumpPos = m_pos + new Vector3(0, jumpHeight, 0);
		}
	}

	/// <summary>
	/// Init for a unit of the given character and level (workers and villagers pass "" and 1). Safe to
	/// call again on a pooled unit: the frame listener is added only once.
	/// </summary>
	public void init(string characterName, int lev, CallbackNoneParam frameCallback, CallbackNoneParam finishCallback) {
		this.characterName = characterName;
		this.lev = lev <= 0 ? 1 : lev;
		this.eachFrameCallback = frameCallback;
		this.finishCallback = finishCallback;
		curSymbol = string.Empty;
		isEndReported = false;
		mc = movieclip.movieClip;
		if (mc != null && !isListening) {
			mc.addEventListener(CEvent.ENTER_FRAME, enterFrame);
			isListening = true;
		}
	}

	private void enterFrame(CEvent e) {
		if (eachFrameCallback != null) {
			eachFrameCallback();
		}
		if (mc == null || mc.looping || isEndReported) {
			return;
		}
		if (mc.currentFrame >= mc.totalFrames || !mc.isPlaying) {
			isEndReported = true;
			if (finishCallback != null) {
				finishCallback();
			}
		}
	}

	public void idle(Utl.Direction d) {
		playAction(d, Action.idle, true);
	}

	public void run(Utl.Direction d) {
		playAction(d, Action.run, true);
	}

	public void jump(Utl.Direction d) {
		playAction(d, Action.jump, true);
	}

	public void cheer(Utl.Direction d) {
		playAction(d, Action.cheer, true);
	}

	public void trap(Utl.Direction d) {
		playAction(d, Action.trap, true);
	}

	/// <summary>
	/// Plays the attack. A looping attack keeps swinging (flyers deal damage on their own timer); a
	/// single swing reports its end through the finish callback, where ground units strike.
	/// </summary>
	public void attack(Utl.Direction d, bool loop) {
		playAction(d, Action.attack, loop);
	}

	/// <summary>
	/// Forgets the swing now showing, so the next attack starts its clip from the first frame.
	/// </summary>
	public void resetAttackType() {
		curSymbol = string.Empty;
	}

	private void playAction(Utl.Direction d, Action action, bool loop) {
		setFacing(d);
		string name = facing;
		switch (action) {
		case Action.idle:
			name += "Idle";
			break;
		case Action.run:
			name += "Run";
			break;
		case Action.attack:
			name += "Attack";
			break;
		case Action.jump:
			name += "Jump";
			break;
		case Action.cheer:
			name += "Cheer";
			break;
		case Action.trap:
			name += "Trap";
			break;
		}
		name += "_" + lev;
		transform.localEulerAngles = isMirrored ? new Vector3(0, 180, 0) : Vector3.zero;
		if (mc == null) {
			mc = movieclip.movieClip;
			if (mc == null) {
				return;
			}
		}
		// A looping clip already showing this symbol runs on rather than jump back to its start.
		if (name == curSymbol && loop && mc.looping && mc.isPlaying) {
			return;
		}
		curSymbol = name;
		isEndReported = false;
		try {
			movieclip.loop = loop;
			mc.looping = loop;
			mc.setSymbolName(name);
			mc.gotoAndPlay(1);
		} catch (System.Exception e) {
			Debug.LogError(characterName + " " + name + ": " + e);
		}
	}

	/// <summary>
	/// stay and none keep the last facing.
	/// </summary>
	private void setFacing(Utl.Direction d) {
		switch (d) {
		case Utl.Direction.left:
			facing = "Right";
			isMirrored = true;
			break;
		case Utl.Direction.right:
			facing = "Right";
			isMirrored = false;
			break;
		case Utl.Direction.leftBack:
			facing = "RightDown";
			isMirrored = true;
			break;
		case Utl.Direction.rightBack:
		case Utl.Direction.back:
			facing = "RightDown";
			isMirrored = false;
			break;
		case Utl.Direction.leftForward:
			facing = "RightUp";
			isMirrored = true;
			break;
		case Utl.Direction.rightForward:
		case Utl.Direction.forward:
			facing = "RightUp";
			isMirrored = false;
			break;
		}
	}
}

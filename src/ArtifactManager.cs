/*
 * Keeps a lazily created singleton holding ten slots, one per artifact id from 1 to 10. The
 * constructor fills each slot whose quality-1 rows exist and marks it in _openedFlags. Update
 * merges server ArtifactInfo into the slots, sends events through the shared CallbackToolkit, and
 * keeps _unlockFlags matched to each artifact's isLock. The queries scan slots in id order and use
 * only isLock artifacts.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class ArtifactManager
{
	/// <summary>
	/// Falls back to slot 0, which is null if artifact 1 had no valid rows.
	/// </summary>
	public static Artifact CurrentArtifact
	{
		get {
			return m_currentArtifact != null ? m_currentArtifact : Instance.cachedArtifacts[0];
		}
		set { m_currentArtifact = value; }
	}

	// The selected artifact under the names its callers use.
	public static Artifact UpgradePreview { get { return CurrentArtifact; } set { CurrentArtifact = value; } }
	public static Artifact window { get { return CurrentArtifact; } }
	public static Artifact CrtArtifact { get { return CurrentArtifact; } }
	public static Artifact UsedArtifact { get { return CurrentArtifact; } }

	public static int MaxQuality(int artifactId)
	{
		// Built once from every ArtifactBase key and never reset, not even by Destroy: key 302
		// raises artifact 3's maximum to at least 2. Ids outside 1 to 10 return 1.
		if (_maxQualityOfSigleArtifact == null)
		{
			_maxQualityOfSigleArtifact = new int[MaxArtifactCount];
			Dictionary<int, TableBase> dict = TableManager.GetInstance().GetDataPool(typeof(ArtifactBase));
			int key;
			foreach (var val in dict.Keys)
			{
				key = val;
				int normalIndex = key/100 - 1;
				int quality = key%100;
				if (_maxQualityOfSigleArtifact[normalIndex] < quality)
					_maxQualityOfSigleArtifact[normalIndex] = quality;
			}
		}

		if (artifactId <= _maxQualityOfSigleArtifact.Length && artifactId > 0)
			return _maxQualityOfSigleArtifact[artifactId - 1];
		return 1;
	}


	public static ArtifactManager Instance
	{
		get {
			if (ArtifactManager.s_artifactManager == null)
			{
				ArtifactManager.s_artifactManager = new ArtifactManager();
			}
			return ArtifactManager.s_artifactManager;
		}
	}

	public static ArtifactManager instance { get { return Instance; } }
	public static ArtifactManager inst { get { return Instance; } }
	public static ArtifactManager GetInstance() { return Instance; }

	public static void Destroy()
	{
		// The next Instance access builds fresh slots, but the max-quality table is kept.
		s_artifactManager = null;
		m_currentArtifact = null;
	}

	public CallbackToolkit toolkit {
		get { return _toolkit; }
	}
	public CallbackToolkit eventor { get { return toolkit; } }
	public CallbackToolkit arti_quality_event { get { return toolkit; } }
	public CallbackToolkit EventActiveSkillSelect { get { return toolkit; } }

	public void SyncDatas()
	{
		CSGetArtifact getArtifactMsg = PacketDistributed.CreatePacket(MessageID.CSGetArtifact) as CSGetArtifact;
		MainToolkit.Instance.Request(getArtifactMsg, MessageID.SCGetArtifact);
	}

	private ArtifactManager()
	{
		OnInit();

	}

	private void OnInit()
	{
		_openedFlags = 0;
		cachedArtifacts = new Artifact[MaxArtifactCount];

		for (int i = 0; i < cachedArtifacts.Length; i++)
		{
			// Each id is probed at quality 1 with origin 1. An id without rows leaves its slot
			// null; otherwise bit i is set, and i&31 keeps the shift below 32.
			cachedArtifacts[i] = new Artifact(i + 1, 1, 1);
			if (cachedArtifacts[i].IsArtifactValid == false)
			{
				cachedArtifacts[i] = null;
			}
			else
			{
				_openedFlags |= (1u << (i&31));
			}
		}
		_toolkit = new CallbackToolkit();

		WindowActor.m_humanWindow.SetRedirection("ArtifactWindow", new ArtifactView.ArtiRedirector());
	}

	private void MarkArtifactUnlocked(Artifact art)
	{
		if (!art.IsArtifactValid)
			return;
		// Subtraction binds tighter than <<, so id 3 uses bit 2. The bit is set or cleared to
		// follow isLock.
		uint bitId = (1u << art.ArtifactId-1);
		if(art.isLock)
			_unlockFlags |= bitId;
		else
			_unlockFlags &= ~bitId;
	}

	public bool IsArtifactUnlocked(int artId, bool isBaseId)
	{
		// A base id such as 302 becomes artifact 3, then bit index 2.
		if (isBaseId)
		{
			artId /= 100;
		}

		artId--;
		return (_unlockFlags & (1 << artId)) != 0;
	}

	public bool IsArtifactOpenedInVersion(int artId, bool isBaseId)
	{
		if (isBaseId)
		{
			artId /= 100;
		}
		artId--;
		return (_openedFlags & (1 << artId)) != 0;
	}

	public Artifact GetArtifact(int artId)
	{
		return GetArtifact(artId, false);
	}

	public Artifact GetArtifact(int artId, bool isBaseId)
	{
		if (isBaseId)
		{
			artId /= 100;
		}
		if (artId <= cachedArtifacts.Length && artId > 0)
			return cachedArtifacts[artId - 1];

		return null;
	}

	// The artifacts whose static attributes apply to the player's heroes.
	public List<Artifact> usingArtifacts { get { return cachedLockedArtifacts; } }

	public List<Artifact> cachedLockedArtifacts
	{
		get {
			// Builds a new list on every read, in id order, and returns it empty when no slot was
			// opened.
			List<Artifact> lockedOnes = new List<Artifact>();
			if (_openedFlags != 0)
			{
				for (int i = 0; i < cachedArtifacts.Length; i++)
				{
					Artifact art = cachedArtifacts[i];
					if (art != null && art.IsArtifactValid && art.isLock)
					{
						lockedOnes.Add(art);
					}
				}
			}
			return lockedOnes;
		}
	}

	public Artifact FirstLockedArtifact
	{
		get {
			for (int i = 0; i < cachedArtifacts.Length; i++)
			{
				Artifact art = cachedArtifacts[i];
				if (art != null && art.IsArtifactValid && art.isLock)
				{
					return art;
				}
			}
			return null;
		}
	}

	public Artifact Update(ArtifactInfo info)
	{
		if (info == null)
			return null;

		// A known slot is updated in place with the shared toolkit, and a LOCK event is sent if
		// isLock flipped. A new valid artifact is stored with a LOCK event. A new invalid one is
		// returned but not stored.
		Artifact ret = GetArtifact(info.id, false);
		if (ret == null)
		{
			ret = new Artifact(info);
			if (ret.IsArtifactValid)
			{
				cachedArtifacts[ret.ArtifactId - 1] = ret;
				if(toolkit != null)
					toolkit.NotifyCacheEvent((int)CallbackToolkit.ReasonId.LOCK, ret);
			}
		}
		else
		{
			bool oldState = ret.isLock;
			ret.Update(info, _toolkit);
			if (oldState ^ ret.isLock && toolkit != null)
				toolkit.NotifyCacheEvent((int)CallbackToolkit.ReasonId.LOCK, ret);
		}
		MarkArtifactUnlocked(ret);
		return ret;

	}

	public int CheckFirstArtifactLvup(bool checkMaterial, bool checkCost)
	{
		// Without this function isLock is false for every slot. Since ids start at 1, 0 means no
		// artifact qualifies.
		if (!PlayerManager.GetInstance().HasAnyFunc((uint)FUNCTYPE.FUNC_ARTIPURIFY))
			return 0;
		if (cachedArtifacts == null)
			return 0;
		for (int i = 0; i < cachedArtifacts.Length; i++)
		{
			Artifact art = cachedArtifacts[i];
			if (art == null || !art.isLock)
				continue;
			if (art.CanLevelUp(checkMaterial, checkCost))
				return art.ArtifactId;
		}
		return 0;
	}

	public int CheckFirstArtifactUpgrade(bool checkMaterial, bool checkCost)
	{
		if (cachedArtifacts == null)
			return 0;
		for (int i = 0; i < cachedArtifacts.Length; i++)
		{
			Artifact art = cachedArtifacts[i];
			if (art == null || !art.isLock)
				continue;
			if (art.CanUpgrade(checkMaterial, checkCost))
				return art.ArtifactId;
		}
		return 0;
	}

	public float GetStaticAttribute(HeroAttType att, bool fix)
	{
		if(cachedArtifacts == null)
			return 0;
		float vv = 0;
		for (int i = 0; i < cachedArtifacts.Length; i++)
		{
			Artifact art = cachedArtifacts[i];
			if (art == null || !art.isLock)
				continue;

			// Sums HeroAttValue1 of each matching static entry. With fix, each value first goes
			// through Formatter.FixedAttValue, and its number type is discarded.
			for (int j = 0; j < art.ArtifactAttr.StaticAttributeSize; j++)
			{
				ArtifactAttr atr = art.ArtifactAttr;
				HeroAttValue value = atr.getStaticAtt(j);
				if (value.HeroAttID == att)
				{
					if (fix)
					{
						NumType ignore;
						vv += Formatter.FixedAttValue(att, value.HeroAttValue1, out ignore);
					}
					else
					{
						vv += value.HeroAttValue1;
					}
				}
			}
		}
		return vv;
	}



	public static void CheckLVUP(int artId)
	{
		Artifact art = null;
		// Reads the static field directly, so a tip check never creates the manager; with no
		// manager the tip is cleared.
		if (s_artifactManager != null)
			art = s_artifactManager.GetArtifact(artId, false);
		if (art == null || !art.isLock)
		{
            TipView.TipManager.SetTip("Artifact.LVUP." + artId, false);
		}
		else
		{
            TipView.TipManager.SetTip("Artifact.LVUP." + artId, (art.CanLevelUp(true, true) || art.CanUpgrade(true, true)));
		}
	}

	private const int MaxArtifactCount = 10;

	private static Artifact m_currentArtifact = null;
	private static int[] _maxQualityOfSigleArtifact = null;



	private static ArtifactManager s_artifactManager = null;


	private uint _openedFlags = 0;

	private uint _unlockFlags = 0;

	/// <summary>
	/// 缓存所有圣器数据
	/// </summary>
	private Artifact[] cachedArtifacts = null;

	private CallbackToolkit _toolkit = null;
}

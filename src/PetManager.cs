/// <summary>
/// Tracks the pet models shown in battle: one on the hero side, one on the opposing side, plus the
/// artifact ID of the pet chosen for show. petDataList rebuilds, on every read, the pets made from
/// artifacts 1 to 10 that have both isUnlockByStartBreak and isUnlocked set. SpawnObject must run
/// before any Create method, since each of them parents its synchronously loaded model under
/// petRoot. CreateHeroPetDummy picks its pet data from the hero or from the pet on show, while the
/// two arena methods take it from the current and target arena floors. PausePet and ResumePet act
/// only on the pet objects that are set.
/// </summary>
public class PetManager
{
	/// <summary>
	/// Artifact ID of the pet on show; CreateHeroPetDummy looks it up with FindPet when the hero
	/// has no pet object and isHasPet is not set.
	/// </summary>
	public int petOnShowID;

	public PetDummy heroPetDummy;

	public PetDummy bossPetDummy;

	private static PetManager _instance;

	private UnityEngine.GameObject petRoot;

	/// <summary>
	/// A single reused list: every read of petDataList clears and refills it, so a list obtained
	/// earlier changes on the next read.
	/// </summary>
	private System.Collections.Generic.List<PetData> tempPetDataList = new System.Collections.Generic.List<PetData>();

	public System.Collections.Generic.List<PetData> petDataList
	{
		get
		{
			this.tempPetDataList.Clear();
			// Artifact IDs 1 through 10 are checked in order, so the list follows artifact order
			// and artifacts that are not found are skipped.
			for (int i = 0; i < 10; i++)
			{
				Artifact artifact = ArtifactManager.Instance.GetArtifact(i + 1, false);
				if (null != artifact)
				{
					if (artifact.isUnlockByStartBreak)
					{
						if (artifact.isUnlocked)
						{
							this.tempPetDataList.Add(new PetData(artifact));
						}
					}
				}
			}
			return this.tempPetDataList;
		}
	}

	// The pets and the pet on show under the names their callers use.
	public System.Collections.Generic.List<PetData> petList { get { return petDataList; } }
	public System.Collections.Generic.List<PetData> ownedPets { get { return petDataList; } }
	public System.Collections.Generic.List<PetData> mDicPetTrainData { get { return petDataList; } }
	public int CarriedHeroPetID { get { return petOnShowID; } set { petOnShowID = value; } }
	public int MypetId { get { return petOnShowID; } set { petOnShowID = value; } }
	public int currentPetId { get { return petOnShowID; } set { petOnShowID = value; } }
	public int petBatterId { get { return petOnShowID; } set { petOnShowID = value; } }
	public int curPetID { get { return petOnShowID; } set { petOnShowID = value; } }
	public int stopSync { get { return petOnShowID; } set { petOnShowID = value; } }
	public PetDummy m_PetDummy { get { return heroPetDummy; } }
	public PetDummy m_pPvEArenaFriendPetDummy { get { return heroPetDummy; } }
	public PetDummy Pet { get { return heroPetDummy; } }
	public PetDummy mainHeroPet { get { return heroPetDummy; } }
	public PetDummy playerPetDummy { get { return heroPetDummy; } }
	public PetDummy HeroPetInfo { get { return heroPetDummy; } }
	public PetDummy comPet { get { return heroPetDummy; } }
	public PetDummy hero { get { return heroPetDummy; } }
	public PetDummy ItemPetPlayer { get { return heroPetDummy; } }
	public PetDummy ItemPetEnemy { get { return bossPetDummy; } }
	public PetDummy m_pPvEArenaEnemyPetDummy { get { return bossPetDummy; } }
	public PetDummy mainMonsterPet { get { return bossPetDummy; } }
	public PetDummy enemyPetDummy { get { return bossPetDummy; } }
	public PetDummy PetEnemyInfo { get { return bossPetDummy; } }

	public static PetManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new PetManager();
		}
		return _instance;
	}

	/// <summary>
	/// The next GetInstance then builds a fresh instance with petOnShowID 0 and no pet objects
	/// referenced; no scene objects are destroyed here.
	/// </summary>
	public static void Destroy()
	{
		_instance = null;
	}

	public void AddArtifact(com.elvitix.mo.message.ArtifactInfo artifactPB)
	{
		// The artifact is looked up by the message's ID and updated in place; petDataList reflects
		// the change on its next read.
		Artifact artifact = ArtifactManager.Instance.GetArtifact(artifactPB.artifactId, false);
		artifact.Update(artifactPB, null);
	}

	public void SpawnObject()
	{
		// Destroying an earlier root also removes the pet models of a previous battle, so a repeat
		// call leaves one empty root.
		petRoot = UnityEngine.GameObject.Find("_Pet - Ref");
		if (null != this.petRoot)
		{
			UnityEngine.Object.DestroyImmediate(this.petRoot);
		}
		this.petRoot = new UnityEngine.GameObject("_Pet - Ref");
	}

	public void CreateHeroPetDummy()
	{
		PetData petData;
		// Choice order: a hero pet object comes first; failing that, a set isHasPet means no pet
		// is shown; otherwise the pet on show is looked up among the unlocked pets.
		if (null != HeroManager.GetInstance().heroPet)
		{
			petData = new PetData(HeroManager.GetInstance().heroPet);
		}
		else if (HeroManager.GetInstance().isHasPet)
		{
			petData = null;
		}
		else
		{
			petData = this.FindPet(this.petOnShowID);
		}
		// Clearing the field when there is no data lets PausePet and ResumePet skip the hero side.
		if (petData == null)
		{
			this.heroPetDummy = null;
			return;
		}
		ElviTix.TableUtility.ArtifactBase mArtifactBase = petData.mArtifactBase;
		// The model named in the artifact table is loaded at once and placed under petRoot, which
		// SpawnObject must already have made.
		UnityEngine.GameObject gameObject = ResManager.sResTypePreset.loadSync(mArtifactBase.model, ResManager.ResideType.None);
		UnityEngine.Transform transform = gameObject.transform;
		transform.parent = petRoot.transform;
		this.heroPetDummy = gameObject.AddComponent<PetDummy>();
		if (null != heroPetDummy)
		{
			heroPetDummy.isHero = true;
			heroPetDummy.petData = petData;
			heroPetDummy.SetSceneScale(mArtifactBase.modelScale);
			heroPetDummy.SetInScene();
		}
	}

	/// <summary>
	/// Same steps as CreateHeroPetDummy, but the data comes only from the arena's current floor,
	/// with no fallback to the pet on show.
	/// </summary>
	public void CreatePVEArenaPetDummy_Hero()
	{
		PetData pet = ArenaProcessManager.Instance.currFloor.pet;
		if (pet == null)
		{
			heroPetDummy = null;
			return;
		}
		ElviTix.TableUtility.ArtifactBase mArtifactBase = pet.mArtifactBase;
		UnityEngine.GameObject gameObject = ResManager.sResTypePreset.loadSync(mArtifactBase.model, ResManager.ResideType.None);
		UnityEngine.Transform transform = gameObject.transform;
		transform.parent = petRoot.transform;
		heroPetDummy = gameObject.AddComponent<PetDummy>();
		if (null != heroPetDummy)
		{
			heroPetDummy.isHero = true;
			heroPetDummy.petData = pet;
			heroPetDummy.SetSceneScale(mArtifactBase.modelScale);
			heroPetDummy.SetInScene();
		}
	}

	/// <summary>
	/// Builds the opposing pet from the arena's target floor; isHero false marks it as the other
	/// side, and a floor without a pet clears bossPetDummy.
	/// </summary>
	public void CreatePVEArenaPetDummy_Monster()
	{
		PetData pet = ArenaProcessManager.Instance.targetFloor.pet;
		if (pet == null)
		{
			bossPetDummy = null;
			return;
		}
		ElviTix.TableUtility.ArtifactBase mArtifactBase = pet.mArtifactBase;
		UnityEngine.GameObject gameObject = ResManager.sResTypePreset.loadSync(mArtifactBase.model, ResManager.ResideType.None);
		UnityEngine.Transform transform = gameObject.transform;
		transform.parent = petRoot.transform;
		bossPetDummy = gameObject.AddComponent<PetDummy>();
		if (null != bossPetDummy)
		{
			bossPetDummy.isHero = false;
			bossPetDummy.petData = pet;
			bossPetDummy.SetSceneScale(mArtifactBase.modelScale);
			bossPetDummy.SetInScene();
		}
	}

	/// <summary>
	/// Linear search by artifact ID, returning null for an empty list or no match; each petDataList
	/// read rebuilds the list, so this call rebuilds it twice.
	/// </summary>
	public PetData FindPet(int artifactID)
	{
		if (petDataList.Count == 0)
		{
			return null;
		}
		foreach (PetData current in petDataList)
		{
			if (current.artifactID == artifactID)
			{
				return current;
			}
		}
		return null;
	}

	/// <summary>
	/// Each side is paused only when its pet object is set, so a battle with no pet on one or both
	/// sides is handled.
	/// </summary>
	public void PausePet()
	{
		if (null != this.heroPetDummy)
		{
			this.heroPetDummy.Pause(true);
		}
		if (null != this.bossPetDummy)
		{
			this.bossPetDummy.Pause(true);
		}
	}

	public void ResumePet()
	{
		if (null != this.heroPetDummy)
		{
			this.heroPetDummy.Resume(true);
		}
		if (null != this.bossPetDummy)
		{
			this.bossPetDummy.Resume(true);
		}
	}
}

/*
 * Declares the contracts of the game model and of rocket steering input. Most keyed state sits
 * behind IComponent, which holds two dictionaries that share one key type: one maps each key to an
 * int, the other maps each key to an array of entries. IModel reaches items and attributes through
 * ItemsModel() and AttributesModel(), and each of those exposes its own IComponent. ISeedsModel
 * exposes dictionaries whose types match what the components and save objects take. Persistence
 * goes through ISaveActions, which IComponent receives with XMLPrimitive arrays as the loaded
 * type.
 */
using System.Collections.Generic;
using UnityEngine;
using Polandball.Code.Model.Taxonomy;
using Polandball.Model.XML;

namespace Polandball.Code.Model.Interfaces
{
	/// <summary>
	/// T is the key type and U the element type of each key's array. The index dictionary and the
	/// map dictionary both use T as their key, so an int and a U[] can be stored for the same key.
	/// </summary>
	public interface IComponent<T,U>
	{
		/// <summary>
		/// Handlers get the same key-and-int pair that the ChangeDelegate declaration below
		/// describes.
		/// </summary>
		event ChangeDelegate<T> OnChangeEvent;
		/// <summary>
		/// SaveXML writes an int for a key, and LoadNodeXML reads one back for a key of the same
		/// type.
		/// </summary>
		void SaveXML (T node, int value);
		int LoadNodeXML (T node);
		bool Update(T component, int index);
		bool UpdateModel (T component, int index);
		/// <summary>
		/// Each setter here has a matching getter below with the same dictionary type.
		/// </summary>
		void SetIndexDictionary(Dictionary<T,int> index);
		void SetMapDictionary (Dictionary<T,U[]> map);
		Dictionary<T,int> GetIndexDictionary ();
		Dictionary<T,U[]> GetMapDictionary ();
		bool UpdateOnStart ();
		/// <summary>
		/// With U fixed to XMLPrimitive[], LoadAll and Get on this object both return XMLPrimitive
		/// arrays.
		/// </summary>
		void SetXMLObject (ISaveActions<T,XMLPrimitive[]> xmlObject);
		ISaveActions<T,XMLPrimitive[]> GetXMLObject ();
		bool Reset ();
	}
}

namespace Polandball.Code.Model.Interfaces
{
    public interface IItemsModel
    {
        float ItemArmor { get; }
        float ItemEngineThrust { get; set; }
        float ItemFuel { get; set; }
        float ItemWeight { get; }
        float EngineWeight { get; }
        float BoostersThrust { get; }
        float ItemAerodinamicityDrag { get; }
        float ItemHandling { get; }

        void AddItem(GameTaxonomy.PLAYER_ITEMS item, int item_index);
        /// <summary>
        /// Returns a single Upgrade, which is the element type of ItemsComponent's per-key arrays.
        /// </summary>
        Upgrade GetCurrentItem(GameTaxonomy.PLAYER_ITEMS item);
        string GetPrefabPath(GameTaxonomy.PLAYER_ITEMS item);
        string GetImagePath(GameTaxonomy.PLAYER_ITEMS item, bool highres);
        /// <summary>
        /// This overload adds an UPGRADE_MODELS argument to the plain item overload above.
        /// </summary>
        string GetImagePath(GameTaxonomy.PLAYER_ITEMS item, GameTaxonomy.UPGRADE_MODELS model, bool highres);
        /// <summary>
        /// GetIndexFromModel and GetModelType go opposite ways between an int index and an
        /// UPGRADE_MODELS value for one item.
        /// </summary>
        int GetIndexFromModel(GameTaxonomy.PLAYER_ITEMS item, GameTaxonomy.UPGRADE_MODELS model);
        GameTaxonomy.UPGRADE_MODELS GetModelType(GameTaxonomy.PLAYER_ITEMS item, int index);
        string GetPropertiesText(GameTaxonomy.PLAYER_ITEMS item, GameTaxonomy.UPGRADE_MODELS model);
        int GetItemPrice(GameTaxonomy.PLAYER_ITEMS item, GameTaxonomy.UPGRADE_MODELS model);
        string GetDescriptionText(GameTaxonomy.PLAYER_ITEMS item);
        string GetDescriptionText(GameTaxonomy.PLAYER_ITEMS item, GameTaxonomy.UPGRADE_MODELS model);
        void RemoveItem(GameTaxonomy.PLAYER_ITEMS item, int item_index);
        void ResetItemValues();
        void UpdateModelOnStart();
        /// <summary>
        /// Its key and element types equal those of ISeedsModel.g_PlayerUpgradesMap, so that map
        /// fits SetMapDictionary.
        /// </summary>
        IComponent<GameTaxonomy.PLAYER_ITEMS, Upgrade> ItemsComponent { get; }
		bool Reset ();
    }
}

namespace Polandball.Code.Model.Interfaces
{
    public interface IModel
    {
		int TotalMoney { get; set; }
        int CurrentHealth { get; set; }
        float CurrentFuel { get; set; }
        float BestDistance { get; set; }
        float TotalArmor { get; } 
        float TotalFuel { get; } 
        float TotalWeight { get; } 
        float TotalBooster { get; }
        float TotalEngineThrustACCEL { get; set; }
        float TotalAerodinamicityDrag { get; }
        float TotalHandling { get; }
        UnityEngine.Vector2 EngineThrustFORCE { get; set; }
        UnityEngine.Vector2 WeightFORCE { get; set; }
        UnityEngine.Vector2 WindFORCE { get; set; }
        UnityEngine.Vector2 TotalRocketFORCE { get; set; }
        float TotalDistance { get; }
        float CheckPointPercentage { get; }
        int[] CheckPointsPercetages { get; }

        void IncreaseCheckPoint();
       	void ResetCheckPoints();

        /// <summary>
        /// Status and settings components both use BasicAsset as their element type and differ only
        /// in key enum.
        /// </summary>
        IComponent<GameTaxonomy.PLAYER_STATUS, BasicAsset> StatusComponent { get; }
        IComponent <GameTaxonomy.PLAYER_SETTINGS, BasicAsset> SettingsComponent { get; }
        /// <summary>
        /// LoadAll and Get here return the UPGRADE_MODELS-to-int dictionary, the same type as
        /// ISeedsModel's initial availability and bought dictionaries.
        /// </summary>
        ISaveActions <GameTaxonomy.UPGRADE_MODELS, Dictionary<GameTaxonomy.UPGRADE_MODELS, int>> ItemsAvailabilityModel { get; }
		ISaveActions <GameTaxonomy.UPGRADE_MODELS, Dictionary<GameTaxonomy.UPGRADE_MODELS, int>> ItemsBoughtModel { get; }


		/// <summary>
		/// Takes an event kind and an amount and returns an int.
		/// </summary>
		int UpdateTotalMoney (GameTaxonomy.PLAYER_MONEY_EVENT moneyEvent, int amount);
            
        void SetEngineThrustAccel_DEV(float value);
        
        Vector2 GetTotalRocketForce();
        IItemsModel ItemsModel();
        IAttributesModel AttributesModel();
        bool ResetItemsAvailability ();
		bool ResetItemsBought ();
        void ResetMoney (int amount);

    }
}

namespace Polandball.Code.Model.Interfaces
{
    /// <summary>
    /// Save stores an int per key and returns a bool, Load returns an int per key, and LoadAll and
    /// Get both return the whole U.
    /// </summary>
    public interface ISaveActions<T, U>
    {
		bool Save(T attribute, int value);
		int Load(T node);
		U LoadAll();
		U Get();
        void DeleteAll();
        void MandatoryFileCheck();
    }
}

namespace Polandball.Code.Model.Interfaces
{
    public interface ISeedsModel
    {
        Dictionary<GameTaxonomy.UPGRADE_MODELS, int> g_InitialModelsAvailability { get; }
        Dictionary<GameTaxonomy.UPGRADE_MODELS, int> g_InitialModelsBought { get; }
        /// <summary>
        /// This has the key and element types that AttributesComponent's SetMapDictionary takes.
        /// </summary>
        Dictionary<GameTaxonomy.PLAYER_ATTRIBUTES, Attribute[]> g_PlayerAttributesMap { get; }
        Dictionary<GameTaxonomy.PLAYER_ITEMS, Upgrade[]> g_PlayerUpgradesMap { get; }
        int[] CheckPointsPercetages { get; set; }
        
        void InitializeAttributes();
        void InitializeAvailability();
        void InitializeCheckPoints();
        void InitializeUpgrades();
		void InitializeModelBought ();
    }
}
namespace Polandball.Code.Model.Interfaces
{
    /// <summary>
    /// Raised by a component with the key that changed and its new index.
    /// </summary>
    public delegate void ChangeDelegate<T>(T component, int index);

    public interface IAttributesModel
    {
        float MoneyAttributesPercentage { get; }
        float FuelAttributesPercentage { get; }
        float ArmorAttributesPercentage { get; }
        float ThrustAttributesPercetage { get; }
        float WeightAttributesPercetage { get; }
        float DragAttributesPercentage { get; }
        float HandlingAttributesPercentage { get; }
        IComponent<GameTaxonomy.PLAYER_ATTRIBUTES, Attribute> AttributesComponent { get; }

        /// <summary>
        /// Price and value lookups below both take an attribute and an int index.
        /// </summary>
        int GetMaxNumberForAttribute(GameTaxonomy.PLAYER_ATTRIBUTES attribute);
        int GetAttributePrice(GameTaxonomy.PLAYER_ATTRIBUTES attribute, int index);
        float GetAttributeValue(GameTaxonomy.PLAYER_ATTRIBUTES attribute, int index);
        bool Reset();
    }
}
namespace Polandball.Code.View.RocketMovement
{
    public interface IRocketMovement
    {
        void SetCamera(UnityEngine.Camera camera);
        /// <summary>
        /// Returns a float axis from the player transform, the brake and boost flags and the
        /// UP_TYPE, and it also takes a UI Text.
        /// </summary>
        float GetAxis(UnityEngine.Transform playerTransform, bool isBreak, bool isBoost, GameTaxonomy.UP_TYPE upType, UnityEngine.UI.Text DebugText);
        void SetAxis(float axis);
    }
}

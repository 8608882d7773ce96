/*
 * Shows the community tab of the settings window. It fills a data group with the communities from
 * the options through a given renderer factory. When there are fewer than three communities, it
 * pads the group with copies of an empty placeholder. The open-community context is passed
 * straight to the group.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.Controller.Settings;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
  public class UISettingsWindowCommunityTab : UIComponent, IUISettingsWindowCommunityTab
  {
    /// <summary>
    /// Minimum number of visible slots; fewer communities are topped up with empty plates.
    /// </summary>
    private const int ITEMS_PER_PAGE = 3;
    
    [SerializeField] private CommunityTabDataGroupField _communityDataGroup;
    [SerializeField] private UIComponentViewField _emptyCommunityPlate;

    /// <summary>
    /// Write-only. Forwards the context to the data group, or does nothing if the group is
    /// unassigned.
    /// </summary>
    public IOpenCommunityDataContext openCommunityContext
    {
      set
      {
        this.communityDataGroup?.SetContext(value);
      }
    }
    
    public ICommunityTabDataGroup communityDataGroup
    {
      get
      {
        return _communityDataGroup?.value;
      }
    }

    /// <summary>
    /// Throws on either null argument. The factory is set before the data provider, and the count
    /// is read only after the provider is set, so it reflects the new communities.
    /// </summary>
    public void Setup(IOptions options, IDataRendererFactory<ICommunity> rendererFactory)
    {
      if (options == null)
        throw new ArgumentNullException(nameof(options));
      
      if (rendererFactory == null)
        throw new ArgumentNullException(nameof(rendererFactory));
      
      var dataGroup = this.communityDataGroup;
      if (dataGroup != null)
      {
        dataGroup.SetDataRendererFactory(rendererFactory);
        
        dataGroup.SetDataProvider(new ModelList<ICommunity>(options.communities));

        int countItems = dataGroup.count;
        // With 1 community, two placeholder copies are made, giving 3 slots in all; with 3 or
        // more, none are made. Padding needs the group to be a UIComponent and a placeholder to be
        // assigned.
        if (dataGroup.count < ITEMS_PER_PAGE)
        {
          var dataGroupComp = dataGroup as UIComponent;
          if (dataGroupComp != null)
          {
            if (_emptyCommunityPlate?.value != null)
            {
              for (int i = countItems; i < ITEMS_PER_PAGE; ++i)
              {
                var emptyPlate = GameObject.Instantiate(_emptyCommunityPlate.value as UIComponentView);
                if (emptyPlate != null)
                {
                  var emptyPlateTrans = emptyPlate.transform;
                  // SetParent keeps the world transform by default, so the local scale is reset to
                  // one to undo the parent's scaling.
                  emptyPlateTrans.SetParent(dataGroupComp.transform);
                  emptyPlateTrans.localScale = Vector3.one;
                }
              }
            }
          }
        }
      }
    }

    protected override void DoManagedDispose()
    {
      _communityDataGroup?.Dispose();
      _communityDataGroup = null;
      
      _emptyCommunityPlate?.Dispose();
      _emptyCommunityPlate = null;
    }
  }

  [System.Serializable]
  public class UISettingsWindowCommunityTabField : SerializableField<UISettingsWindowCommunityTab, IUISettingsWindowCommunityTab>
  {
  }
}

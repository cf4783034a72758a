/*
 * Shows special mix recipes as banners under two tabs, fixed and limited. Fixed recipes come from
 * the local recipe table when the view initializes; limited ones come from a server response and
 * are matched against that table. Both kinds are grouped by the recipe's bannerList value into one
 * banner per group plus a dictionary holding the recipes of each group. Opening a tab rebuilds the
 * rows and binds each row to OnBanner, which fills the popup with that group's recipes. _tabType
 * decides which tab is reopened after every server reply.
 */
#region

using System;
using System.Collections.Generic;
using creatures;
using UnityEngine;

#endregion

// ReSharper disable CheckNamespace

namespace Creatures
{
    public class SpecialMixListView : ListViewerBase
    {
        /// <summary>
        /// Row index of the banner clicked last, kept so a refresh can reopen the same popup;
        /// starts at 0.
        /// </summary>
        private int _tempSeason;

        /// <summary>
        /// Current tab; OnBanner uses it to choose which dictionary to read.
        /// </summary>
        private MixRecipeType _tabType = MixRecipeType.FixedMix;
        private List<SpecialMixBannerSimpleData> _fixedBannerList = new List<SpecialMixBannerSimpleData>();
        private List<SpecialMixBannerSimpleData> _limitedBannerList = new List<SpecialMixBannerSimpleData>();

        /// <summary>
        /// Keys are the distinct bannerList values of fixed recipes, each mapped to the recipes of
        /// that group.
        /// </summary>
        private Dictionary<int, List<SpecialMixFixedSimpleData>> _fixedMixInfoList =
            new Dictionary<int, List<SpecialMixFixedSimpleData>>();

        private Dictionary<int, List<SpecialMixLimitedSimpleData>> _limitedMixInfoList =
            new Dictionary<int, List<SpecialMixLimitedSimpleData>>();

        /// <summary>
        /// Sets the fixed tab as the default and builds the fixed data once here; limited data
        /// waits for the server reply.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            
            _tabType = MixRecipeType.FixedMix;
            SetSimpleInfoGap(120,1);
            SetSpecialMixFixed();
        }

        public override void OpenView()
        {
            base.OpenView();
            // Every open sends a new request, and the tab is only drawn once the reply arrives.
            SendLimitedSpecialMixList();
        }

        private void SendLimitedSpecialMixList()
        {
            var req = new Request {serial = 1};
            
            NetSingleton<GameNetHandler_Clone>.instance.Send(
                C2S_Command.GET_SPECIAL_MIX_RECIPE, req,
                ResponseSpecialMixList);
        }

        
        /// <summary>
        /// Only limited data is rebuilt per reply; fixed data stays as built in OnInitialize.
        /// </summary>
        private void ResponseSpecialMixList(Response msg)
        {
            SetSpecialMixLimited(msg);
            if (_tabType == MixRecipeType.FixedMix)
            {
                OpenFixed();
            }
            else
            {
                OpenLimited();
            }
        }

        /// <summary>
        /// Sends the same request as OpenView, but its reply also reopens the popup that was last
        /// shown.
        /// </summary>
        public void SendLimitedSpecialMixListRefresh()
        {
            var req = new Request {serial = 1};
            
            NetSingleton<GameNetHandler_Clone>.instance.Send(
                C2S_Command.GET_SPECIAL_MIX_RECIPE, req,
                ResponseSpecialMixListRefresh);
        }

        
        private void ResponseSpecialMixListRefresh(Response msg)
        {
            SetSpecialMixLimited(msg);
            if (_tabType == MixRecipeType.FixedMix)
            {
                OpenFixed();
            }
            else
            {
                OpenLimited();
            }
            // Skips reopening when the stored row no longer exists, e.g. 2 rows and _tempSeason 2
            // returns here; rows belong to whichever tab was just opened.
            if (_tempSeason >= _simpleInfoList.Count)
            {
                return;
            }
            var simpleInfoBase = (SpecialMixBannerSimpleInfo) _simpleInfoList[_tempSeason];
            var data = (SpecialMixBannerSimpleData) simpleInfoBase.infoData;
            OnBanner(data, _tempSeason);
        }

        private void SetSpecialMixLimited(Response msg)
        {
            // Clearing first matters: without it, repeated replies would duplicate banners and
            // Dictionary.Add would throw on an existing key.
            _limitedBannerList.Clear();

            _limitedMixInfoList.Clear();

            Dictionary<int, TableMixRecipeData> mixList = TableMixRecipe.GetSheet();

            // An empty server list leaves both limited collections empty, so the limited tab shows
            // no banners.
            if (msg.mix_recipe_list.Count != 0)
            {
                var seasonList = new List<int>();
                var tempList = new List<SpecialMixLimitedSimpleData>();

                foreach (Response.MixRecipeInfo info in msg.mix_recipe_list)
                {
                    // Scans the table for each server entry and takes only the first LimitedMix
                    // row with a matching no; server ids with no match are dropped.
                    foreach (TableMixRecipeData mixData in mixList.Values)
                    {
                        if (mixData.recipeType == MixRecipeType.LimitedMix)
                        {
                            if (info.mix_recipe_id == mixData.no)
                            {
                                var data = new SpecialMixLimitedSimpleData(mixData, info.start_time, info.end_time,
                                    info.remain_time, info.mix_recipe_enabled, info.remain_count);

                                tempList.Add(data);
                                // The first recipe seen in a group supplies that group's banner
                                // (its no, atlas and names), so banner order follows server order.
                                if (!seasonList.Contains(mixData.bannerList))
                                {
                                    seasonList.Add(mixData.bannerList);
                                    _limitedBannerList.Add(new SpecialMixBannerSimpleData(mixData.bannerList, mixData.no,
                                        mixData.bannerAtlas, mixData.bannerName,
                                        mixData.bannerImage, mixData.recipeType));
                                }
                                break;
                            }
                        }
                    }
                }

                // Groups recipes by comparing each group value with _seasonIndex, e.g. groups
                // [3,5] and recipes with 3,5,3 give {3:[r1,r3], 5:[r2]}; a recipe matching no
                // group is left out.
                for (int i = 0; i < seasonList.Count; i++)
                {
                    var tableList = new List<SpecialMixLimitedSimpleData>();
                    foreach (SpecialMixLimitedSimpleData tempData in tempList)
                    {
                        if (seasonList[i] == tempData._seasonIndex)
                        {
                            tableList.Add(tempData);
                        }
                    }
                    _limitedMixInfoList.Add(seasonList[i], tableList);
                }
            }
        }

        /// <summary>
        /// Same grouping as SetSpecialMixLimited, but over every FixedMix table row with no server
        /// data; banner order follows the sheet dictionary's enumeration.
        /// </summary>
        private void SetSpecialMixFixed()
        {
            _fixedBannerList.Clear();

            _fixedMixInfoList.Clear();

            Dictionary<int, TableMixRecipeData> mixList = TableMixRecipe.GetSheet();

            var seasonList = new List<int>();
            var tempList = new List<SpecialMixFixedSimpleData>();

            foreach (TableMixRecipeData mixData in mixList.Values)
            {
                if (mixData.recipeType == MixRecipeType.FixedMix)
                {
                    var data = new SpecialMixFixedSimpleData(mixData);

                    tempList.Add(data);

                    if (!seasonList.Contains(mixData.bannerList))
                    {
                        seasonList.Add(mixData.bannerList);
                        _fixedBannerList.Add(new SpecialMixBannerSimpleData(mixData.bannerList, mixData.no,
                            mixData.bannerAtlas, mixData.bannerName, mixData.bannerImage, mixData.recipeType));
                    }
                }
            }
            for (int i = 0; i < seasonList.Count; i++)
            {
                var tableList = new List<SpecialMixFixedSimpleData>();

                foreach (SpecialMixFixedSimpleData tempData in tempList)
                {
                    if (seasonList[i] == tempData._seasonIndex)
                    {
                        tableList.Add(tempData);
                    }
                }
                _fixedMixInfoList.Add(seasonList[i], tableList);
            }
        }


        #region Open Tab

        private void OpenFixed()
        {
            _tabType = MixRecipeType.FixedMix;

            // Index 0 marks the fixed tab as selected; the delegates below make only the other
            // tab's button switch tabs.
            _contentsFrame.OpenTabFrame(0, "FixedCreatureButton", "LimitedCreatureButton");
            _contentsFrame.SetTabdelegate(null, OpenLimited);

            // Clears the previous rows so the banner list replaces them instead of adding to them.
            ClearAllDataList();

            SetDataListWithRefresh<SpecialMixBannerSimpleData>(ResponsePacketType.SpecialMixBannerSimpleInfo,
                _fixedBannerList);

            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                var temp = (SpecialMixBannerSimpleInfo) _simpleInfoList[i];
                var data = (SpecialMixBannerSimpleData) temp.infoData;
                // The delegate finds OnBanner by name, so renaming that method or changing its
                // (data, count) parameter order breaks these bindings.
                var packedList = new EventDelegate(this, "OnBanner");
                packedList.parameters[0].value = data;
                packedList.parameters[1].value = i;
                temp.SetSimpleInfoFuncUnit(packedList);
            }
        }

        private void OpenLimited()
        {
            _tabType = MixRecipeType.LimitedMix;

            _contentsFrame.OpenTabFrame(1, "FixedCreatureButton", "LimitedCreatureButton");
            _contentsFrame.SetTabdelegate(OpenFixed, null);

            ClearAllDataList();
            SetDataListWithRefresh<SpecialMixBannerSimpleData>(ResponsePacketType.SpecialMixBannerSimpleInfo,
                _limitedBannerList);

            // Same binding as in OpenFixed, now over the limited banners.
            for (int i = 0; i < _simpleInfoList.Count; i++)
            {
                var temp = (SpecialMixBannerSimpleInfo) _simpleInfoList[i];
                var data = (SpecialMixBannerSimpleData) temp.infoData;
                var packedList = new EventDelegate(this, "OnBanner");
                packedList.parameters[0].value = data;
                packedList.parameters[1].value = i;
                temp.SetSimpleInfoFuncUnit(packedList);
            }
        }

        #endregion

        #region Function

        /// <summary>
        /// count is the row index; the dictionary indexer throws if data._season is not one of the
        /// keys.
        /// </summary>
        private void OnBanner(SpecialMixBannerSimpleData data, int count)
        {
            var popup = (SpecialMixPopup) GetPopup(PopupUINo.SpecialMixPopup);
            if (_tabType == MixRecipeType.FixedMix)
            {
                popup.OpenFixed(_fixedMixInfoList[data._season]);
            }
            else
            {
                popup.OpenLimited(_limitedMixInfoList[data._season]);
            }
            
            // Stored so ResponseSpecialMixListRefresh can reopen this banner after new data
            // arrives.
            _tempSeason = count;
            
            popup.SetBanner(data);
        }

        #endregion
    }
}

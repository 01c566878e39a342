/*
 * Parses a search response. It reads the status, message and useTime strings, with an empty string
 * as the default. Each element of the "program" array becomes a SearchWData, which is added both
 * to Medias and to the inherited ListData.
 */
using UnityEngine;
using System;
using LitJson;
using RallaLia;


namespace RallaLia
{
	public class SearchData : ShopWindowData
	{

		public String Status ;
		public String Message;
		//搜索的时间
		public String UseTime;

		public WData Medias;

		public override void ParseJson(JsonData jdata){
			Status = JsonDataExt.GetValue(jdata, "status", string.Empty);
			Message = JsonDataExt.GetValue(jdata, "message",string.Empty);
			UseTime = JsonDataExt.GetValue(jdata, "useTime",string.Empty);
			stype = ShopWindowType.ContentPackage;
			// Without a "program" key, Medias stays a new, empty collection rather than null.
			JsonData SearchJs = ((System.Collections.IDictionary)jdata).Contains("program") ? jdata["program"] : null;
			Medias = new WData();
			if(SearchJs !=null && SearchJs.Count > 0){
				for(int i =0 ; i < SearchJs.Count ; i++){
					JsonData SearchJsonData = SearchJs [i]; 
                    Debug.LogError(SearchJsonData.ToJson());
					SearchWData SearchWData = new SearchWData();

					// The container type is set before ParseJson runs on the entry.
					SearchWData.ContainerStype = ShopWindowType.ContentPackage;
					SearchWData.ParseJson(SearchJsonData);

					Medias.AddWData(SearchWData);
					this.ListData.Add(SearchWData);
				}
			}



		}



	}


}

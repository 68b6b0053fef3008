using System.Collections.Generic;
using UnityEngine;
using System.Collections.Immutable;
using System;
using System.Diagnostics;
using UnityEngine.Localization.Settings;
using Locale = UnityEngine.Localization.Locale;
using Newtonsoft.Json;
using UnityEngine.SocialPlatforms;
using UnityEngine.Networking;
using System.Runtime.CompilerServices;

using Debug = SYSALIN.Debug;

namespace Client.Player.Interactions {
	public partial class OnlineNewsListing : MonoBehaviour
	{
		public const string NEWS_LISTING_LIVE = "https://news-live.example/news_feed/news.json";
		public const string NEWS_LISTING_DEV = "https://news-staging.example/news_feed/news.json";

		[SerializeField]
		public NewsContextInfo DefaultNews1;
		[SerializeField]
		public NewsContextInfo DefaultNews2;
		
		public List<OnlineNewsDataModel> _listing = null;
		public OnlineNewsDataModel[] _fallbackNews;
		public string NewsListingUri => this.IsDevMode() ? OnlineNewsListing.NEWS_LISTING_DEV : OnlineNewsListing.NEWS_LISTING_LIVE;

		public event System.Action OnUpdated;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			this._fallbackNews = new OnlineNewsDataModel[] {
				new OnlineNewsDataModel {
					Fallback = this.ConvertFromNewsContextInfo(this.DefaultNews1)
				},
				new OnlineNewsDataModel {
					Fallback = this.ConvertFromNewsContextInfo(this.DefaultNews2)
				},
			};
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnEnable()
		{
			bool validRemoteSource = Uri.IsWellFormedUriString(this.NewsListingUri, UriKind.Absolute);
			
#if UNITY_EDITOR
			if (!Application.isPlaying || Application.isEditor)
			{
				validRemoteSource = false;
			}
#endif
			this.OnUpdated += this.FetchUpdatedData;
			if (validRemoteSource)
			{
				CoroutineHelper.Download(
					this.NewsListingUri,
					this.OnNewsDownloaded,
					TimeSpan.FromSeconds(2), 
					shouldEmitRequest: () => 
						this.enabled 
						&& Application.isPlaying
						&& (LocalizationSettings.InitializationOperation.IsDone || LocalizationSettings.InitializationOperation.IsValid())
				);
			}
			else if(this._listing == null && this._fallbackNews != null)
			{
				Debug.LogWarning("Invalid news listing URI, Uri.IsWellFormedUri == false, url=" + this.NewsListingUri);
				this._listing = new List<OnlineNewsDataModel>(_fallbackNews);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDisable()
		{
			this.OnUpdated -= this.FetchUpdatedData;
			if (this._listing != null)
			{
				foreach (var data in this._listing)
				{
					if (data == _fallbackNews[0] || data == _fallbackNews[1])
					{
						continue;
					}

					void Callback(OnlineNewsInfo info)
					{
						if (info != null)
						{
							info.Dispose();
						}
					}

					foreach (OnlineNewsInfo on in data.Config)
					{
						Callback(on);
					}

					if (data.Fallback != null)
					{
						data.Fallback.Image = null;
					}
					Callback(data.Fallback);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateNews(Locale obj)
		{
			this.FetchUpdatedData();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OnlineNewsInfo GetOfflineNews(int index)
		{
			if(index < 2)
			{
				var fallbackNews = this._fallbackNews[index];
                var result = fallbackNews.MatchSelectedLocalization();
				result.Image = fallbackNews.Fallback.Image;

				return result;
            }

			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OnlineNewsInfo GetNews(int index)
		{
			OnlineNewsDataModel newsItem = null;
			if(this._listing != null && this._listing.Count > index)
			{
				newsItem = this._listing[index];
			} // try to use fallback<something similiar> Localization
			else if(this._fallbackNews.Length > index)
			{
				newsItem = this._fallbackNews[index];
			}

			if(newsItem != null)
			{
				return newsItem.MatchSelectedLocalization();
			}
			
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnNewsDownloaded(CoroutineHelper.DownloadHandle handle)
		{
			Debug.Log("OnNewsDownloaded, listings="+handle.text);
			this._listing = JsonConvert.DeserializeObject<List<OnlineNewsDataModel>>(handle.text);
			foreach (var l in this._listing)
            {
				// Fallback to local icon
				var isFirst = this._listing.IndexOf(l) == 0;
				var fallbackNews = this._fallbackNews[isFirst ? 0 : 1];
				l.Fallback.DirectImageLink = fallbackNews.Fallback.DirectImageLink;
				l.Fallback.Image = isFirst ? this.DefaultNews1.Icon?.texture : this.DefaultNews2.Icon?.texture;

				foreach (var c in l.Config)
                {
					var index = l.Config.IndexOf(c);
					var entryIndex = this._listing.IndexOf(l);
					CoroutineHelper.Download(c.DirectImageLink, (e) => OnImageDownloadCompleted(entryIndex, index, e));
                }
            }
			this.OnUpdated?.Invoke();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnImageDownloadCompleted(int index, CoroutineHelper.DownloadHandle handle)
		{
			this._listing[0].Config[index].LoadImage(handle.data);
			this.OnUpdated?.Invoke();
		}

		private void OnImageDownloadCompleted(int entryIndex, int index, CoroutineHelper.DownloadHandle handle)
		{
			this._listing[entryIndex].Config[index].LoadImage(handle.data);
			this.OnUpdated?.Invoke();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsDevMode()
        {
#if DEV_SERVER
			return true;
#else
			return false;
#endif
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OnlineNewsInfo ConvertFromNewsContextInfo(NewsContextInfo contextInfo)
        {
			return new OnlineNewsInfo
			{
				lang = contextInfo.lang,
				Title = contextInfo.HeaderText,
				Description = contextInfo.BodyText,
				Link = contextInfo.Link,
				DirectImageLink = $"resources://Content/{contextInfo.IconKey}",
				Image = contextInfo.Icon?.texture,
			};
        }
	}
}

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Client.Player.Interactions {
	public partial class OnlineNewsListing
	{
		/// <summary>
		/// The news of the listing (or of the fallback until a listing came in), each in the selected
		/// language; made again by FetchUpdatedData.
		/// </summary>
		public List<OnlineNewsInfo> _currentNews;

		public int _nextNewsIndex;

		/// <summary>
		/// The listing, or the fallback news until a listing with news came in (as GetNews does); null
		/// when there is neither.
		/// </summary>
		private IList<OnlineNewsDataModel> NewsSource => this._listing != null && this._listing.Count > 0 ? this._listing : this._fallbackNews;

		/// <summary>
		/// Picks every news slot again in the selected language, after a download or a change of locale.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FetchUpdatedData()
		{
			var source = this.NewsSource;
			this._currentNews = new List<OnlineNewsInfo>();
			if (source == null)
			{
				return;
			}

			foreach (var model in source)
			{
				this._currentNews.Add(model?.MatchSelectedLocalization());
			}
		}

		/// <summary>
		/// The next news slot in turn, wrapping round; a slot that has a variant in the given language gives that
		/// one. Null while there is no news at all, or when the slot has nothing for the selected language.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OnlineNewsInfo GetNextNews(string language)
		{
			if (this._currentNews == null || this._currentNews.Count == 0)
			{
				this.FetchUpdatedData();
			}

			if (this._currentNews.Count == 0)
			{
				return null;
			}

			int index = this._nextNewsIndex % this._currentNews.Count;
			this._nextNewsIndex = index + 1;

			var source = this.NewsSource;
			if (!string.IsNullOrEmpty(language) && source != null && index < source.Count && source[index]?.Config != null)
			{
				foreach (var variant in source[index].Config)
				{
					if (variant != null && string.Equals(variant.lang, language, StringComparison.OrdinalIgnoreCase))
					{
						return variant;
					}
				}
			}

			return this._currentNews[index];
		}
	}
}

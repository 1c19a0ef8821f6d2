/*
 * Requests probability tables from the server and picks the URL form for each file id.
 * SaveProbabilityFileUUid reads rows from an earlier server response and sorts their file ids into
 * two lists by which key each row carries. GetProbability then uses the older URL only for ids
 * found in the first list and the V2 URL for all others. Each query has a blocking form that
 * returns a BackendReturnObject and a callback form that runs the same GET through FinishChecker.
 */
using System;
using System.Collections.Generic;
using BackEnd.Util;

namespace BackEnd.Game
{
    public class Probability
    {
        /// <summary>
        /// Ids from rows with selectedProbabilityCardFile, kept without duplicates; GetProbability
        /// uses GET_PROBABILITY only for ids in this list.
        /// </summary>
        private List<string> v1ProbabilityList = new List<string>();
        /// <summary>
        /// Ids from rows with selectedProbabilityFileId, kept without duplicates.
        /// </summary>
        private List<string> v2ProbabilityList = new List<string>();

        /// <summary>
        /// Does nothing when the response failed. Ids are read from nested type-tagged JSON such as
        /// selectedProbabilityCardFile.M.uuid.S; a row with both keys counts only as the first
        /// kind.
        /// </summary>
        internal void SaveProbabilityFileUUid(BackendReturnObject bro)
        {
            if (bro.IsSuccess())
            { 
                LitJson.JsonData returnValueJson = bro.GetReturnValuetoJSON()["rows"];
                LitJson.JsonData tempRow;
                string tempUuid = string.Empty;

                for (int fileIndex = 0; fileIndex < returnValueJson.Count; fileIndex++)
                {
                    tempRow = returnValueJson[fileIndex];
                    //v1
                    if (tempRow.Keys.Contains("selectedProbabilityCardFile"))
                    {
                        // A row missing a nested key throws here; the exception is logged and the
                        // loop moves on to the next row.
                        try
                        {
                            tempUuid = tempRow["selectedProbabilityCardFile"]["M"]["uuid"]["S"].ToString();

                            if (!v1ProbabilityList.Contains(tempUuid))
                            {
                                v1ProbabilityList.Add(tempUuid);
                            }
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.Log(e);
                        }
                    }
                    //v2
                    else if (tempRow.Keys.Contains("selectedProbabilityFileId"))
                    {
                        try
                        {
                            // A value that carries a NULL key has no id and is skipped; otherwise
                            // its N field is stored as a string.
                            if (!tempRow["selectedProbabilityFileId"].Keys.Contains("NULL"))
                            {
                                tempUuid = tempRow["selectedProbabilityFileId"]["N"].ToString();

                                if (!v2ProbabilityList.Contains(tempUuid))
                                {
                                    v2ProbabilityList.Add(tempUuid);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            UnityEngine.Debug.Log(e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 리소스가 업로드된 전체 확률 테이블
        /// </summary>
        public BackendReturnObject GetProbabilityCardList()
        {
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = BackEnd.Value.URLS.GET_PROBABILITY_CARD_V2
            };

            return ServerNetWork.GetInstance().GET(requestParam);
        }
        /// <summary>
        /// 특정 확률 테이블 조회
        /// </summary>
        public BackendReturnObject GetProbability(string CardFileUuid)
        {
            string url;

            // Ids that SaveProbabilityFileUUid has not recorded, including every id before it
            // first runs, take the V2 URL.
            if (v1ProbabilityList.Contains(CardFileUuid))
            {
                url = BackEnd.Value.URLS.GET_PROBABILITY + CardFileUuid;
            }
            else
            {
                url = BackEnd.Value.URLS.GET_PROBABILITY_V2 + CardFileUuid;
            }

            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = url
            };

            return ServerNetWork.GetInstance().GET(requestParam);
        }
        /// <summary>
        /// 특정 테이블의 확률 카드 여러장 뽑아오기
        /// </summary>
        public BackendReturnObject GetProbabilitys(int count,string CardFileID)
        {
            // count and CardFileID fill format items 0 and 1 of the URL template.
            string url = string.Format(BackEnd.Value.URLS.GET_PROBABILITYS_V2, count, CardFileID);

            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = url
            };

            return ServerNetWork.GetInstance().GET(requestParam);
        }
        /// <summary>
        /// 리소스가 업로드된 전체 확률 테이블
        /// </summary>
        public void GetProbabilityCardList(FinishChecker.isCompleted isfinish)
        {
            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = BackEnd.Value.URLS.GET_PROBABILITY_CARD_V2
            };
            // Callback form of the table list query: the GET runs through BeginInvoke, and its
            // result goes to resultCheck2 with isfinish.
            FinishChecker.OFO2 async = new FinishChecker.OFO2(ServerNetWork.GetInstance().GET);
            async.BeginInvoke(requestParam,
                new AsyncCallback(delegate (IAsyncResult ar)
                {
                    FinishChecker.GetInstance().resultCheck2(ar, isfinish);
                }),
                null);
        }
        /// <summary>
        /// 특정 확률 테이블 조회
        /// </summary>
        public void GetProbability(string CardFileUuid, FinishChecker.isCompleted isfinish)
        {
            string url;

            // Same URL choice as the blocking overload: an id in v1ProbabilityList gets the older
            // URL, and any other id gets V2.
            if (v1ProbabilityList.Contains(CardFileUuid))
            {
                url = BackEnd.Value.URLS.GET_PROBABILITY + CardFileUuid;
            }
            else
            {
                url = BackEnd.Value.URLS.GET_PROBABILITY_V2 + CardFileUuid;
            }

            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = url
            };
            FinishChecker.OFO2 async = new FinishChecker.OFO2(ServerNetWork.GetInstance().GET);
            async.BeginInvoke(requestParam,
                new AsyncCallback(delegate (IAsyncResult ar)
                {
                    FinishChecker.GetInstance().resultCheck2(ar, isfinish);
                }),
                null);
        }
        /// <summary>
        /// 확률 테이블에서 여러개 뽑아오기
        /// </summary>
        public void GetProbabilitys(int count, string CardFileUuid, FinishChecker.isCompleted isfinish)
        {
            string url = string.Format(BackEnd.Value.URLS.GET_PROBABILITYS_V2, count, CardFileUuid);

            RequestArgument requestParam = new RequestArgument
            {
                RequestUrl = url
            };
            FinishChecker.OFO2 async = new FinishChecker.OFO2(ServerNetWork.GetInstance().GET);
            async.BeginInvoke(requestParam,
                new AsyncCallback(delegate (IAsyncResult ar)
                {
                    FinishChecker.GetInstance().resultCheck2(ar, isfinish);
                }),
                null);
        }
    }
}

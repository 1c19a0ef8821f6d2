using UnityEngine;
using BackEnd;
using System.Collections.Generic;

/// <summary>
/// Test harness for galrirex SDK. Methods prefixed with A use the callback overloads, and the
/// others block until the server answers. The fields Indate, ChartName and ChartFileUuid carry
/// results from one call into later ones.
/// </summary>
public class GameDataTest : MonoBehaviour {

	private string public_table_name = "heh"; //해당 부분 알맞등 테이블명으로 설정
	private string private_table_name = "private_table"; //해당 부분 알맞등 테이블명으로 설정
	private string log_name = "new_log"; //해당 부분 알맞등 테이블명으로 설정

    string id = "YOUR_CUSTOM_ID"; //해당 부분 알맞은 id로 설정
    string pw = "YOUR_CUSTOM_PASSWORD"; //해당 부분 알맞은 pw로 설정
    string nickname = "운영자"; //해당 부분 알맞은 ToUserNickname으로 설정

    List<string> gamer_indates = new List<string>();
    List<string> PublicTables = new List<string>();
    List<string> PrivateTables = new List<string>();
	bool isChartSuccess;

	/// <summary>
	/// 개별 클래스에서 사용할 Indate명을 테이블명으로 사용하는것을 권한다.
	/// </summary>
	string Indate;
	string ChartName;
	string ChartFileUuid;
	BackEnd.BackendReturnObject chart = new BackEnd.BackendReturnObject();// 리소스 용량

	// Use this for initialization
	void Start () {
		// Login happens only in backendCallback, after Initialize reports back.
		BackEnd.Backend.Initialize(backendCallback); 
	}

	private void backendCallback() {

		if (BackEnd.Backend.IsInitialized == true) {
			// Any login failure leads to a sign-up attempt with the same id and pw, not just a
			// missing account.
			BackEnd.BackendReturnObject bro = BackEnd.Backend.BMember.CustomLogin(id,pw,"");

			if (bro.IsSuccess()) {
				Debug.Log ("CustomLogin: "+bro);
			} else {
				Debug.Log ("CustomLogin: "+bro);
				Debug.Log ("CustomSignup: "+Backend.BMember.CustomSignUp(id,pw,""));
			}
            // Runs whether login or sign-up succeeded.
            getMyNickname();
        } else {
			Debug.LogError("Failed to initialize galrirex");
		}
	}
    // 정보 불러오기 테스트
    public void getMyNickname()
    {
        // The nickname is set to the id. Its result is not read, so GetUserInfo runs either way.
        BackEnd.Backend.BMember.CreateNickname(id);

        BackEnd.BackendReturnObject bro = Backend.BMember.GetUserInfo();
        Debug.Log(bro);
        if (bro.IsSuccess())
        {
            // The user info comes back under row.nickname.
            LitJson.JsonData info_json = bro.GetReturnValuetoJSON()["row"]["nickname"];

            if (info_json != null)
            {
                // This local shadows the nickname field, so the field used by
                // GetGamerIndateByNickname stays unchanged.
                string nickname = info_json.ToString();
                Debug.Log("NickName is NOT null which is " + nickname);
            }
            else
            {
                Debug.Log("NickName is null");
            }

        }
    }
    /// <summary>
    /// isChartSuccess is set only by the AGetChartSave callback. This defers SaveChart and the
    /// PlayerPrefs read to Update. The flag is reset first, so each fetched chart is saved only
    /// once.
    /// </summary>
    void Update()
	{
		// Save하는 부분을 지정하기 위해 isSuccessed 변수로 체크
		if (isChartSuccess == true) {
			Debug.Log ("-----------------Update-----------------");
			Backend.Chart.SaveChart (chart);
			isChartSuccess = false;
			PlayerPrefsChartOne ();
			// 리소스 용량을 차지하므로 Clear 해줍니다.
			chart.Clear ();
		}
	}

	/// <summary>
	/// 테이블 리스트를 가져옵니다.
	/// </summary>
	public void GetTableList() {

		Debug.Log("-----------------Get Table List-----------------");

		BackEnd.BackendReturnObject bro = Backend.GameInfo.GetTableList();

		Debug.Log(bro);

		if(bro.IsSuccess()) {
			SetTable(bro.GetReturnValuetoJSON());
		}
	}

	/// <summary>
	/// 비동기적으로 테이블 리스트를 가져옵니다.
	/// </summary>
	public void AGetTableList() {

		Debug.Log("-----------------A Get Table List-----------------");

		Backend.GameInfo.GetTableList(
			(tablelist) => {

				Debug.Log(tablelist);

				if(tablelist.IsSuccess()) {
					SetTable(tablelist.GetReturnValuetoJSON());
				}
			}
		);
	}

	/// <summary>
	/// Both lists are only appended to and never cleared, so calling this again adds every table
	/// name a second time.
	/// </summary>
	private void SetTable(LitJson.JsonData data) {
		LitJson.JsonData publictable = data["publicTables"];
		
		foreach(LitJson.JsonData s in publictable) {
			PublicTables.Add(s.ToString());
		}
		
		LitJson.JsonData privatetable = data["privateTables"];
		
		foreach(LitJson.JsonData s in privatetable) {
			PrivateTables.Add(s.ToString());
		}
	}

	/// <summary>
	/// 공용 테이블에서 유니크 인디케이터 행 정보 20개를 조회합니다 
	/// 조회 결과는 inDate DESC로 이뤄집니다(항목이 안준다면 inDate DESC로 반환해줍니다). 
	/// </summary>
	public void GetPublicContents() {

		// The synchronous call below asks the public table for at most 20 rows.
		Debug.Log("-----------------Get Public Contents-----------------");

        /// <param name="tableName">테이블명</param>
        /// <param name="limit">표시할 아이템의 개수</param>
		var bro = Backend.GameInfo.GetPublicContents(public_table_name,20);

		Debug.Log(bro);
	}

	/// <summary>
	/// 비동기적으로 공용 테이블에서 유니크 인디케이터 행 정보를 조회합니다 
	/// 조회 결과는 inDate DESC로 이뤄집니다(항목이 안준다면 inDate DESC로 반환해줍니다). 
	/// </summary>
	public void AGetPublicContents() {

		Debug.Log("-----------------AGet Public Contents-----------------");

        // ① 공용테이블에서 유니크 인디케이터 행 정보를 조회합니다
        Backend.GameInfo.GetPublicContents(public_table_name,
			(bro) => {
			Debug.Log(bro);
		});

        // ② 공용테이블에서 limit 을 적용하여 유니크 인디케이터 행 정보를 조회합니다
        /// <param name="tableName">테이블명</param>
        /// <param name="limit">표시할 아이템의 개수</param>
        /// <param name="callback">호출 후 처리 과정이 끝나면 자동으로 호출되는 콜백 함수</param>
        Backend.GameInfo.GetPublicContents(public_table_name,2,
			(bro) => {
			Debug.Log(bro);

			// Only the second request, limited to 2 rows, is parsed. The first is only logged.
			if ( bro.IsSuccess() ) {
				GetGameInfo(bro.GetReturnValuetoJSON());
			}
		});
	}
	/// <summary>
	/// 개인 테이블에서 유니크 인디케이터 행 정보를 조회합니다 
	/// 조회 결과는 inDate DESC(항목이 안준다면 inDate ASC로 반환해줍니다)로 이뤄집니다. 
	/// </summary>
	public void GetPrivateContents() {

		// The table queried here is named "stage", not private_table_name.
		string where_type = "stage"; //해당 부분 알맞는 값으로 설정

		Debug.Log("-----------------Get Private Contents-----------------");

        // 개인테이블에서 유니크 인디케이터 행 정보를 조회합니다
        // callback 함수는 지정하지 않았습니다. 
        BackEnd.BackendReturnObject bro = Backend.GameInfo.GetPrivateContents(where_type);

        Debug.Log(bro);

        if (bro.IsSuccess())
        {
            GetGameInfo(bro.GetReturnValuetoJSON());
            // Assumes a successful result always holds a "rows" array.
            Debug.Log(bro.GetReturnValuetoJSON()["rows"].Count);

        }
    }
	/// <summary>
	/// 비동기적으로 개인 테이블에서 유니크 인디케이터 행 정보를 조회합니다 
	/// 조회 결과는 inDate DESC(항목이 안준다면 inDate ASC로 반환해줍니다)로 이뤄집니다. 
	/// </summary>
	public void AGetPrivateContents() {

		Debug.Log("-----------------AGet Private Contents-----------------");

        // 개인테이블에서 유니크 인디케이터 행 정보를 조회합니다 
        Backend.GameInfo.GetPrivateContents(private_table_name,
			(bro) => {
			Debug.Log(bro);

			if ( bro.IsSuccess() ) {
				GetGameInfo(bro.GetReturnValuetoJSON());
			}
		});
	}




    /// <summary>
    /// Fills gamer_indates for the nickname field. The list is cleared only on success, so a failed
    /// lookup leaves the previous entries in place.
    /// </summary>
    void GetGamerIndateByNickname()
    {
        Debug.Log("-----------------Get GamerIndate By Nickname-----------------");

        // 닉네임으로 게이머 inDate를 조회합니다
        BackEnd.BackendReturnObject bro = Backend.Social.GetGamerIndateByNickname(nickname);

        Debug.Log(bro);

        if (bro.IsSuccess())
        {
            LitJson.JsonData json = bro.GetReturnValuetoJSON();

            gamer_indates.Clear();

            for (int i = 0; i < json["rows"].Count; i++)
            {
                // Column values are wrapped in a type key. S holds strings, N numbers, M maps and
                // L lists.
                string str_gaemr_indate = ((json["rows"][i])["inDate"])["S"].ToString();

                Debug.Log(str_gaemr_indate);

                gamer_indates.Add(str_gaemr_indate);
            }
        }
    }



    public void GetPublicContentsByGamerIndate()
    {
        // The blocking lookup must finish first. Only the first matching inDate is used.
        GetGamerIndateByNickname();

        Debug.Log("-----------------Get Public Contents By GamerIndate-----------------");

        if (gamer_indates.Count > 0)
        {
            Debug.Log(BackEnd.Backend.GameInfo.GetPublicContentsByGamerIndate(public_table_name, gamer_indates[0]));
        }
        else
        {
            Debug.Log("there is NO member whoes nickname is " + nickname);
        }
    }

    public void AGetPublicContentsByGamerIndate()
	{
        // The nickname lookup still blocks here; only the row fetch is async. With no match,
        // nothing is logged.
        GetGamerIndateByNickname();

        Debug.Log("-----------------A Get Public Contents By GamerIndate-----------------");

        if (gamer_indates.Count > 0)
        {
            // 비동기적으로 공용 테이블의 게이머 inDate 로 특정 row를 찾아 반환합니다.
            Backend.GameInfo.GetPublicContentsByGamerIndate(public_table_name, gamer_indates[0],
                (result) =>
                {
                    Debug.Log(result);
                });
        }
	}
	
	/// <summary>
	/// 공용 테이블의 Indate을 직접 입력받아 자료를 반환합니다 .
	/// </summary>
	public void GetContentsByIndate() {
		// No limit is passed. Only the first row's inDate is used.
		var contents = Backend.GameInfo.GetPublicContents(public_table_name);

		if(contents.IsSuccess() && contents.GetReturnValuetoJSON()["rows"].Count > 0) {
			// This overwrites the shared Indate that GameInfoUpdate and GameInfoDelete later
			// target.
			Indate = contents.GetReturnValuetoJSON()["rows"][0]["inDate"]["S"].ToString();

			Debug.Log("-----------------Get Contents By Indate (public)-----------------");

            // 공용테이블의 indate 을 직접 입력받아 자료를 반환합니다 .
            BackEnd.BackendReturnObject bro = Backend.GameInfo.GetContentsByIndate(public_table_name,Indate);

            Debug.Log(bro);

            if (bro.IsSuccess() == true) {
                GetGameInfo(bro.GetReturnValuetoJSON());
			}

		}
		else {
			Debug.Log("there is no data");
		}
	}
    
	/// <summary>
	/// 비동기적으로 개인 테이블의 Indate을 직접 입력받아 자료를 반환합니다 .
	/// </summary>
	public void AGetContentsByIndate() {
		// The lookup is blocking; only the fetch by inDate below uses a callback.
		var privateContents = Backend.GameInfo.GetPrivateContents(private_table_name);

		if(privateContents.IsSuccess() && privateContents.GetReturnValuetoJSON()["rows"].Count > 0) {
			Indate = privateContents.GetReturnValuetoJSON()["rows"][0]["inDate"]["S"].ToString();

			Debug.Log("-----------------A Get Contents By Indate(private)-----------------");

            // 개인테이블의 indate 을 직접 입력받아 자료를 반환합니다 .
            Backend.GameInfo.GetContentsByIndate(private_table_name, Indate,
				(contents) => {
                Debug.Log(contents.ToString()); 
                if ( contents.IsSuccess() == true ) {
						GetGameInfo(contents.GetReturnValuetoJSON());
				}
			});
		}
		else {
			Debug.Log("there is no data");
		}
	}

    /// <summary>
    /// contetns데이터를 받아왔을때 변환식
    /// </summary>
    void GetGameInfo(LitJson.JsonData returnData) {
		// List queries return "rows" and single-row queries return "row". If neither key is
		// present, nothing is parsed or logged.
		if(returnData != null) {

			//데이터가 있나 체크후 있다면 가지고 있음
			Debug.Log("returnvalue is not null");

			//row는 get private contents에서 가져오는 값 rows도 값이 있게끔 하기 위해 체크
			if(returnData.Keys.Contains("rows") == true) {
				Debug.Log("returnvalue contains rows");
				LitJson.JsonData rows = returnData["rows"];
				for(int i = 0 ; i < rows.Count ; i++) {
					GetData(rows[i]);
				}
			}else if(returnData.Keys.Contains("row") == true) {
				Debug.Log("returnvalue contains row");
				LitJson.JsonData row = returnData["row"];
				// "row" is indexed like an array, and only its first element is read.
				GetData(row[0]);
			}
		}else {
			Debug.Log("contents has no data");
		}
	}

	/// <summary>
	/// get Data from data
	/// 
	/// 해당 부분이 가장 중요합니다. 해당 부분 변환 시켜서 변수를 출출력해보시면 됩니다!
	/// </summary>
	void GetData(LitJson.JsonData data) {

		// These keys match the columns written by GameInfoInsert, so inserted rows can be read
		// back here.
		string key1 = "score";			// 숫자형 변수
		string key2 = "lunch";			//M 테이블 형태 get lunch
		string key3 = "list_string";

		if(data.Keys.Contains(key1) == true) {
			LitJson.JsonData value1 = data[key1]["N"];

			Debug.Log("score: " + value1);
		}else {
			Debug.Log("there is no key "+key1);
		}

		if(data.Keys.Contains(key2) == true) {
			LitJson.JsonData value2 = data [key2] ["M"];

			string key2_1 = "how much";
			string key2_2 = "when";
			string key2_3 = "what";

			// All three subkeys are required. A map missing any of them logs the combined message.
			if (value2.Keys.Contains(key2_1)==true && value2.Keys.Contains(key2_2)==true && value2.Keys.Contains(key2_3)==true) {
				string how = value2 [key2_1] ["N"].ToString();
				string when = value2 [key2_2] ["S"].ToString();
				string what = value2 [key2_3] ["S"].ToString();

				// For the inserted row this logs "yesterday eat chocolate 332".
				Debug.Log(when+" "+what+" "+how);
			}else {
				Debug.Log("there is no key ("+key2_1+" || "+key2_2+" || "+key2_3+")");
			}
		} else {
			Debug.Log("there is no key "+key2);
		}

		if(data.Keys.Contains(key3) == true) {

			List<string> strList = new List<string>();

			LitJson.JsonData value3 = data[key3]["L"];

			int count = value3.Count;
			// An empty L list logs "list has no data". For the inserted { "a", "b" } this logs
			// ["a","b"].
			if(count > 0) {
				for(int i = 0;i<count ; i++) {
					string item = value3[i]["S"].ToString();

					strList.Add(item);
				}

				Debug.Log(LitJson.JsonMapper.ToJson(strList));
			}else {
				Debug.Log("list has no data");
			}
		}else {
			Debug.Log("there is no key "+key3);
		}
	}

	/// <summary>
	/// 게임정보 테이블에 데이터를 추가합니다. (클라우드 설정에 있는 유니크 인디케이터에 데이터를 넣습니다)
	/// new Param안에 원하는 데이터를 컬럼명과 입력하여 넣으면 됩니다.
	/// </summary>
	public void GameInfoInsert() {

		Debug.Log("-----------------GameInfo Insert-----------------");

		// The nested Param becomes the M map that GetData reads under "lunch". Dictionary.Add
		// throws on a duplicate key, so keys must stay distinct.
		Param param = new Param();

		param.Add("how much", 332);
		param.Add("when", "yesterday");
		param.Add("what", "eat chocolate");

		Dictionary<string, int> numDic = new Dictionary<string, int> ();

		numDic.Add("dic1", 1);
		numDic.Add("dic4", 2);
		numDic.Add("dic2", 4);

		Dictionary<string, string> stringDic = new Dictionary<string, string>();

		stringDic.Add("mm", "j");
		stringDic.Add("nn", "n");
		stringDic.Add("dd", "2");

		string[] stringArray = { "a", "b" };
		int[] intArray = { 400, 500, 600 };

        Param m_param = new Param();
		m_param.Add("이름","cheolsu");
		m_param.Add("score",99);
		m_param.Add("lunch",param);  //json으로 넣기
		m_param.Add("dic_num",numDic);
		m_param.Add("dic_string",stringDic);
		m_param.Add("list_string", stringArray);
		m_param.Add("list_num", intArray);

        // public_table_name = 'heh'은 미리 설정한 값
        var bro = Backend.GameInfo.Insert(public_table_name, m_param);

        Debug.Log (bro);
		if(bro.IsSuccess()) {
			// Indate is shared between the public and private tables. Update and Delete act on
			// whichever row last set it.
			Indate = bro.GetInDate();
			Debug.Log("indate : " + Indate);
		}
	}

	/// <summary>
	/// 비동기적으로 게임정보 테이블에 데이터를 추가합니다. (클라우드 설정에 있는 유니크 인디케이터에 데이터를 넣습니다)
	/// new Param안에 원하는 데이터를 컬럼명과 입력하여 넣으면 됩니다.
	/// </summary>
	public void AGameInfoInsert() {

		Debug.Log("-----------------A GameInfo Insert-----------------");

		Param param = new Param();

		param.Add("how much", 332);
		param.Add("when", "yesterday");
		param.Add("what", "eat chocolate");

		Dictionary<string, int> numDic = new Dictionary<string, int> ();

		numDic.Add("dic1", 1);
		numDic.Add("dic4", 2);
		numDic.Add("dic2", 4);

		Dictionary<string, string> stringDic = new Dictionary<string, string>();

		stringDic.Add("mm", "j");
		stringDic.Add("nn", "n");
		stringDic.Add("dd", "2");

		string[] stringArray = { "a", "b" };
		int[] intArray = { 400, 500, 600 };

		Param m_param = new Param();
		m_param.Add("이름","cheolsu");
		m_param.Add("score",99);
		m_param.Add("lunch",param);
		m_param.Add("dic_num",numDic);
		m_param.Add("dic_string",stringDic);
		m_param.Add("list_string", stringArray);
		m_param.Add("list_num", intArray);

        // 개인테이블에 게임정보를 입력합니다
        Backend.GameInfo.Insert(private_table_name, m_param,
			(insertComplete) => {
			Debug.Log("insert : " + insertComplete.ToString());
                //inDate는 데이터를 구분하기 위해 필요합니다.
                
				if(insertComplete.IsSuccess()) {
					Indate = insertComplete.GetInDate();
					Debug.Log("indate : " + Indate);
				}
			});
	}

	/// <summary>
	/// 게임정보 테이블에 해당 데이터가 들어가져 있는 row 를 수정합니다.
	/// </summary>
	public void GameInfoUpdate() {
		Debug.Log("-----------------GameInfo Update-----------------");

		Param param = new Param();

		// Sent as the string "8", while AGameInfoUpdate sends the number 1101.
		param.Add("score", "8");

		// Used as the table name for Update, together with whatever Indate was last set.
		string where_type = "stage"; //해당 부분 알맞는 값으로 설정

        // 게임정보 테이블에 데이터가 들어가져 있는 row 를 수정합니다
        Debug.Log(Backend.GameInfo.Update(where_type,Indate,param));
	}

	/// <summary>
	/// 비동기적으로 게임정보 테이블에 해당 데이터가 들어가져 있는 row 를 수정합니다.
	/// </summary>
	public void AGameInfoUpdate() {
		Debug.Log("-----------------A GameInfo Update-----------------");

		Param param = new Param();

		param.Add("score", 1101);

        // 게임정보 테이블에 해당 데이터가 들어가져 있는 row 를 수정합니다
        Backend.GameInfo.Update(private_table_name,Indate,param, 
			(updateComplete) => {
				Debug.Log (updateComplete.ToString());
			});

	}

	/// <summary>
	/// 게임정보 테이블에 해당 데이터가 들어가져 있는 row 를 삭제합니다.
	/// </summary>
	public void GameInfoDelete() {

		// Deletes from the public table by the current Indate.
		Debug.Log("-----------------GameInfo Delete-----------------");

        // 공용테이블에서 레코드를 지웁니다
        Debug.Log(Backend.GameInfo.Delete(public_table_name,Indate));
    }

	/// <summary>
	/// 비동기적으로 게임정보 테이블에 해당 데이터가 들어가져 있는 row 를 삭제합니다.
	/// </summary>
	public void AGameInfoDelete() {

		// Deletes from the private table by the current Indate.
		Debug.Log("-----------------A GameInfo Delete-----------------");

        // 개인테이블에서 레코드를 지웁니다
        Backend.GameInfo.Delete(private_table_name,Indate,
			(deleteComplete)=> {
                Debug.Log(deleteComplete.ToString());
			});
	}

	/// <summary>
	/// 로그정보 테이블에 데이터를 추가합니다. (클라우드 설정에 있는 유니크 인디케이터에 데이터를 넣습니다)
	/// new Param안에 원하는 데이터를 컬럼명과 입력하여 넣으면 됩니다.
	/// </summary>
	public void InsertLog() {

		Debug.Log("-----------------Insert Log-----------------");

		/// <summary>
		/// 게임정보 로그 테이블에 로그를 저장합니다.
		/// </summary>
		/// <param name="log_name">로그명</param>
		/// <param name="logMessage">저장할 로그 내용</param>
		
        // name컬럼에 cheolsu를 넣음
		    Param m_param = new Param();
        
        //"이름"는 db컬럼 이름이다.
        m_param.Add("이름", "cheolsu");
        m_param.Add("Level", 99);
        // 151111352520 is above int.MaxValue (2,147,483,647), so this literal is a long.
        m_param.Add("Exp", 151111352520);
        m_param.Add("Gold", 0);
        m_param.Add("Stamina", 1);
        m_param.Add("Cash", 333);
        m_param.Add("LeftTilePiece", 442);
        m_param.Add("RightTilePiece", 230);



        // Writes to the log table named by log_name, not a game info table.
        BackEnd.BackendReturnObject bro = Backend.GameInfo.InsertLog(log_name,m_param);
        Debug.Log(bro);
    }

	/// <summary>
	/// 게임정보 로그 테이블에 비동기적으로 로그를 저장합니다.
	/// </summary>
	public void AInsertLog() {

		Debug.Log("-----------------AInsert Log-----------------");

		// name컬럼에 cheolsu를 넣음
		Param m_param = new Param();
        
        //"이름"는 db컬럼 이름이다.
          m_param.Add("이름", "cheolsu");
        m_param.Add("Level", 11);
        // 151111352520 is a long here too.
        m_param.Add("Exp", 151111352520);
        m_param.Add("Gold", 2);
        m_param.Add("Stamina", 44);
        m_param.Add("Cash", 1000);
        Backend.GameInfo.InsertLog(log_name,m_param,
			(insertLogComplete) => {
				Debug.Log(insertLogComplete.ToString());
			});
	}
	
	/// <summary>
	/// 서버에서 차트 정보를 가져옵니다. (B뒤쪽 차트 부분 참고)
	/// </summary>
	public void GetChartAndSave() {
		
		// Deletes every PlayerPrefs key, not just chart keys, before the fresh chart is fetched.
		PlayerPrefsClear ();

		Debug.Log("-----------------Get Chart And Save-----------------");

		BackEnd.BackendReturnObject bro = BackEnd.Backend.Chart.GetChartAndSave();

		Debug.Log (bro);
		if (!bro.IsSuccess() || bro.GetReturnValuetoJSON()["rows"].Count == 0) {
			Debug.Log("there is no data");
			return;
		}
		// Only the first chart's name is kept, so PlayerPrefsChartOne shows that chart alone.
		ChartName = bro.GetReturnValuetoJSON()["rows"][0]["chartName"]["S"].ToString();
		// The read-back expects the chart stored in PlayerPrefs under its chart name.
		PlayerPrefsChartOne ();
	}

	/// <summary>
	/// 비동기적으로 서버에서 차트 정보를 가져옵니다. 저장은 Update에서 이뤄집니다.
	/// </summary>
	public void AGetChartSave() {

		PlayerPrefsClear ();

		Debug.Log("-----------------A Get Chart And Save-----------------");

		//차트 이름은 아래처럼 얻을 수 있다.
		Backend.Chart.GetChartAndSave(
			(chartsave)=> {
				Debug.Log(chartsave.ToString());
				if (!chartsave.IsSuccess() || chartsave.GetReturnValuetoJSON()["rows"].Count == 0) {
					Debug.Log("there is no data");
					return;
				}
				
				// Update saves only when this is true, so a failed fetch leaves the old chart
				// object unsaved.
				isChartSuccess = chartsave.IsSuccess();
				// This replaces the object that Update later saves and clears.
				chart = chartsave;
				ChartName = chartsave.GetReturnValuetoJSON()["rows"][0]["chartName"]["S"].ToString();
			});
	}

	/// <summary>
	/// 받아온 차트 정보를 출력해줍니다.
	/// </summary>
	public void PlayerPrefsChartOne() {
		Debug.Log ("-----------------PlayerPrefsChartOne-----------------");
		// ChartName is set only by the two chart fetch methods.
		Debug.Log (PlayerPrefs.GetString (ChartName));
	}
	
	/// <summary>
	/// 차트 리스트에 있는 정보를 받아옵니다.
	/// </summary>
	public void GetChartList() {
		
		Debug.Log("-----------------Get Chart List-----------------");

        BackEnd.BackendReturnObject bro = Backend.Chart.GetChartList();

		Debug.Log (bro);
		if (!bro.IsSuccess() || bro.GetReturnValuetoJSON()["rows"].Count == 0) {
			Debug.Log("there is no data");
			return;
		}
        //이 경우 selectedChartFile "chartName" 에 대응하는 차트에 맞는 uuid를 얻을 수 있다.
        LitJson.JsonData _json = bro.GetReturnValuetoJSON()["rows"][0];
		// Only the first chart is checked. Without selectedChartFile, ChartFileUuid keeps its
		// previous value.
		if (_json.Keys.Contains("selectedChartFile")) {
			ChartFileUuid = _json ["selectedChartFile"]["M"]["uuid"]["S"].ToString();
			Debug.Log ("chartuuid " + ChartFileUuid);
		}
	}

	/// <summary>
	/// 차트 리스트에서 비동기적으로 정보를 받아옵니다.
	/// </summary>
	public void AGetChartList() {
		
		Debug.Log("-----------------A Get Chart List-----------------");

        //비동기로 차트 정보를 불러옴
        Backend.Chart.GetChartList(
			(list) => {

				Debug.Log (list);
				if (!list.IsSuccess() || list.GetReturnValuetoJSON()["rows"].Count == 0) {
					Debug.Log("there is no data");
					return;
				}
				LitJson.JsonData _json = list.GetReturnValuetoJSON()["rows"][0];
				if (_json.Keys.Contains("selectedChartFile")) {
					ChartFileUuid = _json ["selectedChartFile"]["M"]["uuid"]["S"].ToString();
					Debug.Log ("chartuuid " + ChartFileUuid);
				}
			}
		);
	}

	/// <summary>
	/// 차트데이터를 불러옵니다.
	/// <para>
	/// ChartFileUuid : 불러올 차트의 uuid
	/// </para>
	/// </summary>
	public void GetChartContents() {
		
		Debug.Log("-----------------GetChartContents-----------------");

        // ChartFileUuid is set only by GetChartList or AGetChartList, so one of them must run
        // first.
        BackEnd.BackendReturnObject bro = Backend.Chart.GetChartContents(ChartFileUuid);

		Debug.Log (bro);
	}

	/// <summary>
	/// 차트데이터를 비동기적으로 불러옵니다.
	/// <para>
	/// ChartFileUuid : 불러올 차트의 uuid
	/// </para>
	/// </summary>
	public void AGetChartContents() {
		
		Debug.Log("-----------------AGetChartContents-----------------");

        // 비동기 차트 불러옴
        Backend.Chart.GetChartContents(ChartFileUuid,
			(contents)=> {
				Debug.Log(contents);
			});
	}
	
	/// <summary>
	/// playerpref에 저장되있는 키들이 삭제됩니다.
	/// </summary>
	public void PlayerPrefsClear() {
		// This removes all keys stored by the app, not just the chart.
		PlayerPrefs.DeleteAll();
	}
}

/*
 * Sends an Android purchase receipt to a validation server and reports the verdict through a
 * callback. ValidateReceipt builds a JSON body from the purchase's original JSON and signature,
 * the stored advertising id, the app identifier and the configured public key. It then starts
 * SendPost on this singleton. SendPost waits for the response up to a timeout, maps the status to
 * a Result kept in a static field, and calls the callback once. Only an unrecognised status code
 * rejects the purchase; timeouts, connection trouble and server errors let it through.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace AlleTro.IAPValidator
{
    public class Validator : Singleton<Validator>
    {
        const string SERVER_URL = "https://iap-validator.example";
        const string POST_RECEIPT_ROUTE_IOS = "/receipt";
        const string POST_RECEIPT_ROUTE_ANDROID = "/receiptAndroid";

        /// <summary>
        /// Seconds of real time that SendPost waits before treating the request as timed out.
        /// </summary>
        const float TIMEOUT = 10f;

        public enum Result
        {
            None = 0,
            ServerUnreachable = 1,
            ValidationTimedout = 2,
            ValidationSucceded = 200,
            ServerTimedout = 0x1f8,
            ServerFailed = 0x1f4,
            ValidationFailed = 0x190
        }

        public class ReceiptWithPK
        {
            [System.Serializable]
            public class Receipt
            {
                public string data;
                public string signature;
                public string advertisingId;

                public string gameBundle;

                public Receipt(string data, string signature, string advertisingId)
                {
                    this.data = data;
                    this.signature = signature;
                    this.advertisingId = advertisingId;
                    this.gameBundle = Application.identifier;
                }
            }

            public Receipt receipt;
            public string publicKey;

            public ReceiptWithPK(string data, string signature, string advertisingId)
            {
                receipt = new Receipt(data, signature, advertisingId);
                // The key is read from AndroidNativeSettings.Instance when the body is built and
                // serialized next to the receipt.
                publicKey = AndroidNativeSettings.Instance.base64EncodedPublicKey;
            }
        }

        private string idfa;
        /// <summary>
        /// Static, so it holds the outcome of whichever request started or finished last; SendPost
        /// resets it to None at the start of each request.
        /// </summary>
        private static Result validationResult;
        public static Result ValidationResult {
            get { return validationResult; }
        }

        public void ValidateReceipt(GooglePurchaseTemplate purchase, System.Action<bool, string, string> result)
        {
            Application.RequestAdvertisingIdentifierAsync(OnRequestAdvertisingIdentifierCallback);

            string receipt_verifier_url = SERVER_URL + POST_RECEIPT_ROUTE_ANDROID;
            // The body uses whatever advertising id idfa holds at this moment; the request just
            // above fills it in only when its callback runs.
            byte[] postData = System.Text.Encoding.UTF8.GetBytes(JsonUtility.ToJson(new ReceiptWithPK(purchase.OriginalJson, purchase.Signature, idfa)));
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");

            // The state argument is empty, so a successful validation reports an empty string as
            // its state.
            StartCoroutine(SendPost(receipt_verifier_url, postData, headers, result, purchase.SKU, string.Empty));
        }

        void OnRequestAdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string error)
        {
            this.idfa = advertisingId;
        }

        IEnumerator SendPost(string url, byte[] data, System.Collections.Generic.Dictionary<string, string> headers,
            System.Action<bool, string, string> result, string productId, string state)
        {
            WWW www = new WWW(url, data, headers);
            validationResult = Result.None;

            try
            {
                Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
                Handheld.StartActivityIndicator();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }

            Debug.Log("[VALIDATOR] WWW start");

            yield return new WWWTimeout(www, TIMEOUT);

            Debug.Log("[VALIDATOR] WWW done");

            Handheld.StopActivityIndicator();

            // Stays true unless the server answers with a status it does not recognise, so most
            // failures still accept the purchase.
            bool validate = true;

            if (www.isDone)
            {
                // Missing headers or a missing STATUS entry give an empty string, which leads to
                // the ServerUnreachable branch.
                string statusCode = (www.responseHeaders != null && www.responseHeaders.ContainsKey("STATUS")) ? www.responseHeaders["STATUS"] : string.Empty;

                Debug.Log("[VALIDATOR] WWW Status: " + statusCode);

                // Matched by substring on the whole status line, checked in order; for example
                // "HTTP/1.1 200 OK" contains "200" and counts as success.
                if (statusCode.Contains("200"))
                {
                    Debug.Log("[VALIDATOR] validated. " + System.Text.Encoding.UTF8.GetString(www.bytes));

                    validationResult = Result.ValidationSucceded;
                }
                else if (statusCode.Contains("500"))
                {
                    Debug.LogError("[VALIDATOR] server error: " + statusCode + ", validating\n" + www.error);

                    validationResult = Result.ServerFailed;
                }
                else if (statusCode.Contains("504"))
                {
                    Debug.LogError("[VALIDATOR] server error: " + statusCode + ", validating\n" + www.error);

                    validationResult = Result.ServerTimedout;
                }
                else
                {
                    // Example: "HTTP/1.1 400 Bad Request" reaches here and sets ValidationFailed
                    // and validate to false, so the callback gets false and "Failed".
                    if(!string.IsNullOrEmpty(statusCode))
                    {
                        Debug.LogError("[VALIDATOR] validation error: " + statusCode);

                        validationResult = Result.ValidationFailed;
                        validate = false;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(www.error))
                            Debug.LogError("[VALIDATOR] error while calling: " + www.error);
                        else
                            Debug.LogError("[VALIDATOR] no error or status code");
                        
                        validationResult = Result.ServerUnreachable;

                        // connection (or some) issue
                        Debug.Log("[VALIDATOR] could not connect to " + www.url + ", validating...");
                    }
                }
            }
            else
            {
                Debug.LogWarning("[VALIDATOR] " + www.url + " timeout, validating...");
                validationResult = Result.ValidationTimedout;
                // Disposing aborts the unfinished request after the timeout.
                www.Dispose();
            }

            Debug.Log("[VALIDATOR] Result: " + ValidationResult);

            // Runs once per request with the verdict, the product SKU and either the passed state
            // or "Failed".
            result(validate, productId, validate ? state : "Failed");
        }
    }
}

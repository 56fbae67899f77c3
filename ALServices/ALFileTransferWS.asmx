<%@ WebService Language="C#" Class="ALServices.ALFileTransferWS" %>

<%@ WebService Language="C#" Class="ALServices.ALNotificationWS" %>
